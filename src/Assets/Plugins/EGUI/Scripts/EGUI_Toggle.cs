/*
 * A checkbox that flips marked on each click, shows or hides its Thumb to match, and applies the
 * new state through onChangeAction. Hover and exit looks are mirrored onto the thumb, and OnEnable
 * brings the thumb back in line with marked.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[AddComponentMenu("EGUI/UI_Elements/Toggle")]
public class EGUI_Toggle : EGUI_Element {
	public EGUI_Element Thumb;
	
	public bool marked;
	
	public ToggleAction onChangeAction;
	
	/*
	 * Сценарий, вызываемый при изменении.
	 */
	public GameObject actionRecipient;
	public string callFunction;
	
	public override void OnMouseEnter ()
	{
		base.OnMouseEnter ();
		
		if(Thumb)
			Thumb.ApplyAppearance (Thumb.elementSkin.hoverState);
	}
	
	public override void OnMouseExit ()
	{
		base.OnMouseExit ();
		
		if(Thumb)
			Thumb.ApplyAppearance (Thumb.elementSkin.normalState);
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		
		if(Thumb)
			Thumb.SetActivation (marked, null);
	}
	
	public override void OnClick ()
	{
		base.OnClick ();
		
		marked = !marked;
		
		if(Thumb)
			Thumb.SetActivation (marked, null);
		
		PerformAction ();
	}
	
	public override void PerformAction ()
	{
		switch(onChangeAction)
		{
		case ToggleAction.None:
			break;
		
		case ToggleAction.Custom:
			if(actionRecipient)
				actionRecipient.SendMessage (callFunction, marked, SendMessageOptions.DontRequireReceiver);
			break;
		
		case ToggleAction.SetFullscreen:
			// Fullscreen is written only when it differs from marked.
			if(marked != Screen.fullScreen)
				Screen.fullScreen = marked;
			break;
		
		case ToggleAction.ShowCursor:
			Cursor.visible = marked;
			break;
		
		case ToggleAction.SetActivation:
			// The recipient must carry an EGUI_Element, and this toggle's parent is passed as the
			// second argument.
			if(actionRecipient)
				((EGUI_Element)actionRecipient.GetComponent (typeof(EGUI_Element))).SetActivation (marked, transform.parent.gameObject);
			break;
		}
	}
}
