using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[AddComponentMenu("EGUI/UI_Elements/Button")]
public class EGUI_Button : EGUI_Element {
	public ButtonAction onClickAction;
	
	/*
	 * Сценарий, вызываемый при нажатии на объект.
	 */
	public GameObject actionRecipient;
	public string callFunction;
	public string parameter;
	
	public override void OnClick ()
	{
		base.OnClick();
		
		PerformAction();
	}
}
