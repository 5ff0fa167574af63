using UnityEngine;

/// <summary>
/// None is zero by default. Append new actions at the end.
/// </summary>
public enum ToggleAction
{
	None = 0,
	Custom,
	SetFullscreen,
	ShowCursor,
	SetActivation,
}
