using UnityEngine;

/// <summary>
/// None is zero by default. Append new actions at the end.
/// </summary>
public enum SliderAction
{
	None = 0,
	Custom,
	SetVolume,
}
