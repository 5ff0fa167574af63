/*
 * A text element that keeps a TextMesh in step with its own currentText, font and fontSize fields
 * and refreshes it every physics step. Text changes are ignored while the element is locked.
 */
using System;
using UnityEngine;

/*
 * Здесь представлены параметры, относящиеся только к текстовому полю.
 */

[Serializable]
[AddComponentMenu("EGUI/UI_Elements/Label")]
public class EGUI_Label : EGUI_Element {
	public string currentText;
	
	public Font font;
	
	public float fontSize;
	
	public TextMesh label;
	
	// Use this for initialization
	public override void Start ()
	{
		// Without an assigned TextMesh, the first one found on this object or its children is
		// used.
		if(!label)
			label = (TextMesh)GetComponentInChildren (typeof(TextMesh));
		
		label.text = currentText;
		
		// Whichever side is set wins: an assigned font or a positive size is pushed to the mesh,
		// otherwise the mesh's value is read back. The size cast truncates, so 14.7 becomes 14.
		if(font)
			label.font = font;
		else
			font = label.font;
		
		if(fontSize > 0)
			label.fontSize = (int)fontSize;
		else
			fontSize = label.fontSize;
	}

	public override void FixedUpdate (){
		// Direct writes to currentText show up here, but SetText ignores them while the label is
		// locked.
		if(label.text != currentText)
			SetText (currentText);
		
		if(font && font != label.font)
			label.font = font;
		
		if(fontSize > 0 && label.fontSize != 0)
			label.fontSize = (int)fontSize;
	}
	
	public override void ApplyAppearance ( StateAppearance newAppearance )
	{
		base.ApplyAppearance (newAppearance);
		
		label.color = newAppearance.color;
	}
	
	public override void InitLabel ( string newText, Font newFont, float newFontSize )
	{
		if(!locked)
		{
			currentText = newText;
			label.text = newText;
		}
		
		font = newFont;
		fontSize = newFontSize;
		if(label.font != newFont)
			label.font = newFont;
		if(label.fontSize != newFontSize)
			label.fontSize = (int)newFontSize;
	}
	
	public override void SetText ( string newText )
	{
		if(!locked)
		{
			currentText = newText;
			label.text = newText;
		}
	}
	
	public override string GetText ()
	{
		// Returns the displayed text, which can differ from currentText while the label is locked.
		return label.text;
	}
}
