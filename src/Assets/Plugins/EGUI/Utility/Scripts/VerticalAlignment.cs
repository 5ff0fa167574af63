using UnityEngine;

/// <summary>
/// None is zero, so unset fields do not align.
/// </summary>
public enum VerticalAlignment 
{
	None = 0,
	Top,
	Middle,
	Bottom,
	Custom
}
