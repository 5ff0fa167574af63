/*
 * Declares named button behaviours numbered from zero, with None explicitly 0.
 */
using UnityEngine;

public enum ButtonAction
{
	None = 0,
	Custom,
	LoadLevel,
	RestartLevel,
	ExitGame,
	SetQuality,
	DecQuality,
	IncQuality,
	SetResolution,
	OpenURL,
	CloseEverything,
	Resume,
	ShowAnother,
	ShowPrevious,
	HideThis,
	HideThis_ShowAnother,
	HideThis_ShowPrevious,
	SoundSwitch,
}
