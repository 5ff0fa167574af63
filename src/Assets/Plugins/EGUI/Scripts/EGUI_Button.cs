/*
 * Runs one action, chosen by onClickAction, each time the element is clicked. OnClick first lets
 * the base element handle the click, then PerformAction dispatches the action. Scene, quality,
 * resolution, URL and audio changes go to Unity's static APIs. Custom forwards callFunction and
 * parameter to actionRecipient by SendMessage, and the window actions show and hide EGUI elements
 * through SetActivation. The single string parameter is shared by several actions and is parsed as
 * each one needs.
 */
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
	
	public override void PerformAction ()
	{
		switch(onClickAction)
		{
		case ButtonAction.None:
			break;
		
		case ButtonAction.Custom:
			// With no recipient, nothing happens. DontRequireReceiver stops a missing method from
			// raising an error.
			if(actionRecipient)
				actionRecipient.SendMessage (callFunction, parameter, SendMessageOptions.DontRequireReceiver);
			break;
		
		case ButtonAction.LoadLevel:
			Application.LoadLevel (parameter);
			break;
		
		case ButtonAction.RestartLevel:
			Application.LoadLevel (Application.loadedLevel);
			break;
		
		case ButtonAction.ExitGame:
			Application.Quit ();
			break;
		
		case ButtonAction.SetQuality:
			// parameter must be an integer string such as "2"; otherwise int.Parse throws.
			QualitySettings.SetQualityLevel (int.Parse (parameter));
			break;
		
		case ButtonAction.DecQuality:
			QualitySettings.DecreaseLevel ();
			break;
		
		case ButtonAction.IncQuality:
			QualitySettings.IncreaseLevel ();
			break;
		
		case ButtonAction.SetResolution:
			// parameter is split at its first x, so "1280x720" gives width 1280 and height 720,
			// and the current fullscreen mode is kept. Without an x, IndexOf returns -1 and
			// Substring throws.
			Screen.SetResolution (
				int.Parse (parameter.Substring (0, parameter.IndexOf ("x"))),
				int.Parse (parameter.Substring (parameter.IndexOf ("x")+1)),
				Screen.fullScreen);
			break;
		
		case ButtonAction.OpenURL:
			Application.OpenURL (parameter);
			break;
		
		case ButtonAction.CloseEverything:
			CloseEverything ();
			break;
		
		case ButtonAction.Resume:
			CloseEverything ();
			Time.timeScale = 1;
			break;
		
		case ButtonAction.ShowAnother:
			Show (actionRecipient);
			break;
		
		case ButtonAction.ShowPrevious:
			// Reopens senderObject, which is held by the base element. A null value shows nothing.
			Show (senderObject);
			break;
		
		case ButtonAction.HideThis:
			HideWindow ();
			break;
		
		case ButtonAction.HideThis_ShowAnother:
			HideWindow ();
			Show (actionRecipient);
			break;
		
		case ButtonAction.HideThis_ShowPrevious:
			HideWindow ();
			Show (senderObject);
			break;
		
		case ButtonAction.SoundSwitch:
			// Any volume above zero, such as 0.4, drops to 0. A muted listener returns to full
			// volume 1, not to its earlier level.
			AudioListener.volume = (AudioListener.volume > 0) ? 0 : 1;
			break;
		}
	}
	
	/*
	 * Скрывает все элементы, которые непосредственно содержит менеджер.
	 */
	private void CloseEverything ()
	{
		// Only direct children of the manager are hidden. Children without an EGUI_Element are
		// skipped, and deeper elements are not visited.
		Transform managerTransform = GetGUIManager ().transform;
		
		for(int i = 0; i < managerTransform.childCount; i++)
		{
			EGUI_Element element = (EGUI_Element)managerTransform.GetChild (i).GetComponent (typeof(EGUI_Element));
			if(element)
				element.SetActivation (false, null);
		}
	}
	
	/*
	 * Показывает элемент, открытый из окна этой кнопки.
	 */
	private void Show ( GameObject shown )
	{
		// A null target is ignored. The target must carry an EGUI_Element, and this button's
		// parent is passed as the second argument.
		if(shown)
			((EGUI_Element)shown.GetComponent (typeof(EGUI_Element))).SetActivation (true, transform.parent.gameObject);
	}
	
	/*
	 * Скрывает окно этой кнопки.
	 */
	private void HideWindow ()
	{
		((EGUI_Element)transform.parent.GetComponent (typeof(EGUI_Element))).SetActivation (false, null);
	}
}
