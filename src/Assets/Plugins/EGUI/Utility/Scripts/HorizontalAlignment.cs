using UnityEngine;

/// <summary>
/// None is zero, so unset fields do not align.
/// </summary>
public enum HorizontalAlignment 
{
	None = 0,
	Left,
	Center,
	Right,
	Custom,
}
