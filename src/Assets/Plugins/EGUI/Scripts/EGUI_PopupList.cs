/*
 * A drop-down list whose closed state shows only the chosen entry. That entry sits at the list's
 * origin with its collider off, so clicks reach the list itself. OnClick opens or closes the list
 * by toggling every child object. While the list is open, FixedUpdate watches for a left mouse
 * release over an entry, closes the list, selects that entry and runs onChangeAction. The chosen
 * index starts at 0, so listElements needs at least one entry when the list is enabled.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[AddComponentMenu("EGUI/UI_Elements/PopupList")]
public class EGUI_PopupList : EGUI_Element {
	public EGUI_Element[] listElements;
	
	public bool customStyleOfElements;
	
	public PopupListAction onChangeAction;
	
	/*
	 * Сценарий, вызываемый при нажатии на объект.
	 */
	public GameObject actionRecipient;
	public string callFunction;
	
	private bool elementsShown;
	
	private int choosenElementID;
	
	public override void Start ()
	{
		// Unless customStyleOfElements is set, every entry is switched to the PopupList_Element
		// skin type.
		if(!customStyleOfElements)
		{
			for(int i = 0; i < listElements.Length; i++)
				listElements[i].elementSkin.type = ElementType.PopupList_Element;
		}
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		
		SetElementsVisibility (false);
		
		ChooseElement (choosenElementID);
	}
	
	public override void ChooseElement ( int id )
	{
		// The old entry is hidden and restored only when the selection changes, so choosing the
		// same index again just re-places it.
		if(choosenElementID != id)
		{
			listElements[choosenElementID].gameObject.SetActive (false);
			listElements[choosenElementID].GetComponent<Collider2D>().enabled = true;
			listElements[choosenElementID].ResetPosition ();
		}
		
		choosenElementID = id;
		
		listElements[choosenElementID].gameObject.SetActive (true);
		listElements[choosenElementID].GetComponent<Collider2D>().enabled = false;
		listElements[choosenElementID].gameObject.transform.localPosition = Vector2.zero;
	}
	
	public override void SetElementsVisibility ( bool visible )
	{
		// Every child object is toggled, not only those listed in listElements.
		for(int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive (visible);
	}
	
	public override void FixedUpdate ()
	{
		if(elementsShown && Input.GetMouseButtonUp (0))
		{
			// The first focused entry wins. OnClick runs first and closes the list, which shows
			// the old choice again, and ChooseElement then swaps it for entry i.
			for(int i = 0; i < listElements.Length; i++)
				if(listElements[i].isFocused ())
				{
					OnClick ();
					ChooseElement (i);
					PerformAction ();
					break;
				}
		}
	}
	
	public override void OnClick ()
	{
		base.OnClick ();
		
		elementsShown = !elementsShown;
		SetElementsVisibility (elementsShown);
		
		if(elementsShown)
		{
			// On opening, the chosen entry returns to its own place in the list and becomes
			// clickable again.
			listElements[choosenElementID].ResetPosition ();
			listElements[choosenElementID].GetComponent<Collider2D>().enabled = true;
		}
		else
			ChooseElement (choosenElementID);
	}
	
	public override void PerformAction ()
	{
		switch(onChangeAction)
		{
		case PopupListAction.None:
			break;
		
		case PopupListAction.Custom:
			if(actionRecipient)
				actionRecipient.SendMessage (callFunction, choosenElementID, SendMessageOptions.DontRequireReceiver);
			break;
		
		case PopupListAction.LoadLevel:
			// The entry's index is used directly as the scene's build index.
			Application.LoadLevel (choosenElementID);
			break;
		
		case PopupListAction.SetQuality:
			// Quality follows the entry's GameObject name, from Fastest at level 0 up to Fantastic
			// at level 5. Any other name changes nothing.
			string qualityName = listElements[choosenElementID].gameObject.name;
			if(qualityName == "Fastest")
				QualitySettings.SetQualityLevel (0);
			else if(qualityName == "Fast")
				QualitySettings.SetQualityLevel (1);
			else if(qualityName == "Simple")
				QualitySettings.SetQualityLevel (2);
			else if(qualityName == "Good")
				QualitySettings.SetQualityLevel (3);
			else if(qualityName == "Beautiful")
				QualitySettings.SetQualityLevel (4);
			else if(qualityName == "Fantastic")
				QualitySettings.SetQualityLevel (5);
			break;
		
		case PopupListAction.SetResolution:
			// Entry names must look like "1024x768": the text before the first x is the width and
			// the rest is the height.
			Screen.SetResolution (
				int.Parse (listElements[choosenElementID].gameObject.name.Substring (0, listElements[choosenElementID].gameObject.name.IndexOf ("x"))),
				int.Parse (listElements[choosenElementID].gameObject.name.Substring (listElements[choosenElementID].gameObject.name.IndexOf ("x")+1)),
				Screen.fullScreen);
			break;
		}
	}
}
