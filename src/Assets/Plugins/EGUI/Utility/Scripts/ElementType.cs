/*
 * Declares UI element kinds numbered from zero, with Custom explicitly 0.
 */
using UnityEngine;

public enum ElementType 
{
	Custom = 0,
	Image,
	Window,
	Window_Header,
	Button,
	Label,
	ProgressBar_Horizontal,
	ProgressBar_Vertical,
	Slider_Horizontal,
	Slider_Horizontal_Thumb,
	Slider_Vertical,
	Slider_Vertical_Thumb,
	Toggle,
	Toggle_Thumb,
	PopupList,
	PopupList_Element,
	TextField,
}
