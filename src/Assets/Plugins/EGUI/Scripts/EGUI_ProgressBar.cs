/*
 * A bar whose fill mesh grows from the left edge of the element's sprite in proportion to
 * currentValue over maxValue, with the texture tiled to match. Each LateUpdate passes currentValue
 * through SetCurrentValue, which clamps it, or restores the previous value while the bar is
 * locked. UpdateProgress then redraws only when the value has moved.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("EGUI/UI_Elements/ProgressBar")]
public class EGUI_ProgressBar : EGUI_Element {
	public MeshRenderer ProgressBG;
	
	public float maxTiling;
	
	public float maxValue;
	
	public float currentValue;
	
	private float oldValue;
	
	public EGUI_ProgressBar ()
	{
		maxTiling = 10;
		maxValue = 100;
		// Starting at -1 makes Start clamp the value to 0 and, since 0 differs from -1, draw the
		// empty bar.
		currentValue = -1;
	}
	
	public override void Start ()
	{
		if(!ProgressBG)
			ProgressBG = (MeshRenderer)GetComponentInChildren (typeof(MeshRenderer));
		if(ProgressBG)
			ProgressBG.material.mainTexture.wrapMode = TextureWrapMode.Repeat;
		
		SetCurrentValue (currentValue);
	}
	
	public override void LateUpdate ()
	{
		if(!locked)
			SetCurrentValue (currentValue);
	}
	
	public override void SetCurrentValue ( float newValue )
	{
		if(!locked)
		{
			oldValue = currentValue;
			
			// Example: with maxValue 100, 130 becomes 100 and -5 becomes 0.
			currentValue = Mathf.Clamp (newValue, 0, maxValue);
		}
		else
			currentValue = oldValue;
		
		UpdateProgress ();
	}
	
	public override float GetCurrentValue ()
	{
		// Rounds to two decimals, so 33.333 reads as 33.33.
		return Mathf.Round (currentValue * 100) / 100;
	}
	
	public override void UpdateProgress ()
	{
		if(ProgressBG)
			if(currentValue < 0 || currentValue != oldValue)
			{
				SpriteRenderer spriteRenderer = GetSpriteRenderer ();
				
				//Tiling.
				Vector2 textureScale;
				textureScale = ProgressBG.GetComponent<Renderer>().material.mainTextureScale;
				// Example: a value of 50 out of 100 with maxTiling 10 tiles the texture 5 times.
				// With a sprite 2 units wide and extents of 1, the fill gets scale.x 1 and x
				// position -0.5, and moves to 0 at full value. maxValue must be nonzero.
				textureScale.x = currentValue / maxValue * maxTiling;
				ProgressBG.GetComponent<Renderer>().material.mainTextureScale = textureScale;
				
				//Size.
				float deltaSize;
				Vector3 scale;
				deltaSize = (spriteRenderer.sprite.bounds.size.x * (currentValue / maxValue));
				scale = ProgressBG.transform.localScale;
				scale.x = deltaSize;
				ProgressBG.transform.localScale = scale;
				
				//Position.
				float deltaPos;
				Vector3 position;
				deltaPos = -spriteRenderer.sprite.bounds.extents.x +
					(spriteRenderer.sprite.bounds.extents.x * (currentValue / maxValue));
				position = ProgressBG.transform.localPosition;
				position.x = deltaPos;
				ProgressBG.transform.localPosition = position;
			}
	}
}
