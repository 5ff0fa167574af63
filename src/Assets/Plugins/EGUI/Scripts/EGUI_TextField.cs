/*
 * A text input that opens the platform's on-screen keyboard when clicked and mirrors what is typed
 * into a child EGUI_Label. Update does nothing until OnClick sets activated. From then on, it
 * copies the keyboard text into the label each frame, cut to maxTextLength. When the keyboard
 * closes, it either restores the text from before the click or runs onChangeAction. While the
 * field is active, the mouse handlers keep the pressed look on the field.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[AddComponentMenu("EGUI/UI_Elements/TextField")]
public class EGUI_TextField : EGUI_Element {
	public EGUI_Label label;
	
	public int maxTextLength;
	
	public TextFieldAction onChangeAction;
	
	/*
	 * Сценарий, вызываемый при нажатии на объект.
	 */
	public GameObject actionRecipient;
	public string callFunction;
	
	private string currentText;
	private string oldText;
	
	private bool activated;
	
	private TouchScreenKeyboard mobileKeyboard;
	
	public EGUI_TextField ()
	{
		maxTextLength = 10;
		currentText = string.Empty;
		oldText = string.Empty;
	}

	// Use this for initialization
	public override void Start (){
		if(!label)
			label = (EGUI_Label)GetComponentInChildren (typeof(EGUI_Label));
		// The label's collider is switched off so pointer events land on the field instead of the
		// label.
		label.GetComponent<Collider2D>().enabled = false;
		
		currentText = label.currentText;
		oldText = currentText;
	}
	
	public override void OnClick ()
	{
		base.OnClick ();
		
		activated = true;
		
		// Kept so that a cancelled edit can restore it.
		oldText = currentText;
		
		mobileKeyboard = TouchScreenKeyboard.Open ( currentText,
			TouchScreenKeyboardType.URL);
	}
	
	public override void Update ()
	{
		if(!activated || mobileKeyboard == null)
			return;
		
		if(mobileKeyboard.active)
		{
			// Example: with maxTextLength 10, "hello world" shows as "hello worl".
			if(mobileKeyboard.text.Length <= maxTextLength)
				currentText = mobileKeyboard.text;
			else
				currentText = mobileKeyboard.text.Substring (0, maxTextLength);
			
			label.SetText (currentText);
		}
		else
		{
			// Clearing activated makes later frames skip the closed keyboard, which stays
			// referenced until the next click.
			activated = false;
			
			ApplyAppearance (elementSkin.normalState);
			label.ApplyAppearance (label.elementSkin.normalState);
			
			if(mobileKeyboard.wasCanceled)
				currentText = oldText;
			else
				PerformAction ();
			
			// label.SetText does nothing while the label itself is locked.
			label.SetText (currentText);
		}
	}
	
	public override void OnMouseUpAsButton ()
	{
		base.OnMouseUpAsButton ();
		
		if(activated)
		{
			ApplyAppearance (elementSkin.pressedState);
			label.ApplyAppearance (label.elementSkin.pressedState);
		}
	}

	public override void OnMouseEnter ()
	{
		base.OnMouseEnter ();
		
		if(activated)
		{
			ApplyAppearance (elementSkin.pressedState);
			label.ApplyAppearance (label.elementSkin.pressedState);
		}
		else
		{
			ApplyAppearance (elementSkin.hoverState);
			label.ApplyAppearance (label.elementSkin.hoverState);
		}
	}
	
	public override void OnMouseExit ()
	{
		base.OnMouseExit ();
		
		if(activated)
		{
			ApplyAppearance (elementSkin.pressedState);
			label.ApplyAppearance (label.elementSkin.hoverState);
		}
		else
		{
			ApplyAppearance (elementSkin.normalState);
			label.ApplyAppearance (label.elementSkin.normalState);
		}
	}
	
	public override void PerformAction ()
	{
		switch(onChangeAction)
		{
		case TextFieldAction.None:
			break;
		
		case TextFieldAction.Custom:
			if(actionRecipient)
				actionRecipient.SendMessage (callFunction, currentText, SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
}
