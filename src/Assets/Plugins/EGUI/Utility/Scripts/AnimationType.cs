/*
 * Declares the animation kinds as named values numbered from zero in declaration order, so
 * inserting or reordering members shifts the stored number of every later one.
 */
using UnityEngine;


public enum AnimationType 
{
	Default,
	None,
	Move_From_Left,
	Move_From_Right,
	Move_From_Top,
	Move_From_Bottom,
	Move_To_Left,
	Move_To_Right,
	Move_To_Top,
	Move_To_Bottom,
	Scale_UpTo_Normal,
	Scale_DownTo_Normal,
	Scale_UpFrom_Normal,
	Scale_DownFrom_Normal,
	Scale_Pulse,
	Color_Pulse_Green,
	Color_Pulse_Blue,
	Color_Pulse_Red,
	Color_Pulse_Alpha,
	Rotation_Clockwise,
	Rotation_Counterclockwise,
	Rotation_Pulse,
	Expand_Horizontal,
	Expand_Vertical,
	Squeeze_Horizontal,
	Squeeze_Vertical,
	Appear,
	Disappear,
}
