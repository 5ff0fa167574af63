/*
 * A window that treats its header as part of itself. The header's collider is switched off in
 * Start, so pointer events go to the window. The window's own press, release, enter and exit
 * events then apply the matching look to the header while the window is unlocked.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[AddComponentMenu("EGUI/UI_Elements/Window")]
public class EGUI_Window : EGUI_Element {
	public EGUI_Element header;
	
	public override void Start ()
	{
		if(header)
			header.GetComponent<Collider2D>().enabled = false;
	}
	
	public override void OnMouseDown ()
	{
		base.OnMouseDown ();
		
		if(!locked && header)
				header.ApplyAppearance (header.elementSkin.pressedState);
	}
	
	public override void OnMouseUpAsButton ()
	{
		base.OnMouseUpAsButton ();
		
		if(!locked && header)
				header.ApplyAppearance (header.elementSkin.hoverState);
	}

	public override void OnMouseEnter ()
	{
		base.OnMouseEnter ();
		
		if(!locked && header)
			header.ApplyAppearance (header.elementSkin.hoverState);
	}
	
	public override void OnMouseExit ()
	{
		base.OnMouseExit ();
		
		if(!locked && header)
			header.ApplyAppearance (header.elementSkin.normalState);
	}
}
