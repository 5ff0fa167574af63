using UnityEngine;

/// <summary>
/// None is zero by default. Append new actions at the end.
/// </summary>
public enum TextFieldAction
{
	None = 0,
	Custom,
}
