/*
 * A skin-driven element that adds nothing to EGUI_Element; it is offered as the Image entry in the
 * component menu.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("EGUI/UI_Elements/Image")]
public class EGUI_Image : EGUI_Element {	
}
