using UnityEngine;

/// <summary>
/// None is zero by default. Append new actions at the end.
/// </summary>
public enum PopupListAction
{
	None = 0,
	Custom,
	LoadLevel,
	SetQuality,
	SetResolution,
}
