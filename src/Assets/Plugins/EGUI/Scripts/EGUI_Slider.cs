/*
 * A slider whose value is read from where its Thumb sits on the element's sprite. While the thumb
 * is dragged, or the value has moved, LateUpdate maps the thumb's x position, or its y position
 * when isVertical, to the range 0 to maxValue. It then runs onChangeAction with the new value and
 * stretches the ProgressBG fill from the sprite's near edge to the thumb.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[AddComponentMenu("EGUI/UI_Elements/Slider")]
public class EGUI_Slider : EGUI_Element {
	public bool isVertical;
		
	public EGUI_Element Thumb;
	
	public SpriteRenderer ProgressBG;
	
	public float maxValue;
	
	public SliderAction onChangeAction;
	
	/*
	 * Сценарий, вызываемый при изменении.
	 */
	public GameObject actionRecipient;
	public string callFunction;
	
	private float currentValue;
	
	private float oldValue;
	
	public EGUI_Slider ()
	{
		maxValue = 100;
		currentValue = -1;
		oldValue = -1;
	}
	
	public override void Start ()
	{
		// Fallbacks: the first EGUI_Image below this object becomes the thumb. The first direct
		// child other than the thumb that has a SpriteRenderer in its subtree supplies the fill.
		if(!Thumb)
			Thumb = (EGUI_Image)GetComponentInChildren (typeof(EGUI_Image));
		if(!ProgressBG)
			for(int i = 0; i < transform.childCount && !ProgressBG; i++)
				if(!Thumb || transform.GetChild (i) != Thumb.transform)
					ProgressBG = (SpriteRenderer)transform.GetChild (i).GetComponentInChildren (typeof(SpriteRenderer));
	}
	
	public override void LateUpdate ()
	{
		if(Thumb)
			if(Thumb.inDrag () || oldValue != currentValue)
			{
				if(isVertical)
				{
					SpriteRenderer spriteRenderer = GetSpriteRenderer ();
					
					// The vertical case uses the same mapping as the horizontal one, with y and
					// the sprite height. The fill is still scaled on its own x axis but is moved
					// along y.
					currentValue = (0.5f + Thumb.transform.localPosition.y / spriteRenderer.sprite.bounds.size.y) * maxValue;
					oldValue = currentValue;
					
					PerformAction ();
					
					if(ProgressBG)
					{
						//Size.
						float deltaSize;
						Vector3 scale;
						deltaSize = currentValue / maxValue * (spriteRenderer.sprite.bounds.size.y - ProgressBG.sprite.bounds.size.x + Thumb.GetSpriteRenderer ().sprite.bounds.size.x);
						scale = ProgressBG.transform.localScale;
						scale.x = deltaSize;
						ProgressBG.transform.localScale = scale;
						
						//Position.
						float deltaPos;
						Vector3 position;
						deltaPos = (-spriteRenderer.sprite.bounds.extents.y + Thumb.transform.localPosition.y) / 2;
						position = ProgressBG.transform.localPosition;
						position.y = deltaPos;
						ProgressBG.transform.localPosition = position;
					}
				}
				else
				{
					SpriteRenderer spriteRenderer = GetSpriteRenderer ();
					
					// Example: a sprite 4 units wide with the thumb at x -1 gives (0.5 - 0.25) *
					// 100 = 25, while x -2 gives 0 and x 2 gives 100. Nothing clamps the result,
					// so a thumb past an edge gives a value outside that range.
					currentValue = (0.5f + Thumb.transform.localPosition.x / spriteRenderer.sprite.bounds.size.x) * maxValue;
					oldValue = currentValue;
					
					// This runs on every recomputed frame, so a drag sends a stream of values, not
					// just the final one.
					PerformAction ();
					
					if(ProgressBG)
					{
						//Size.
						float deltaSize;
						Vector3 scale;
						deltaSize = currentValue / maxValue * (spriteRenderer.sprite.bounds.size.x - ProgressBG.sprite.bounds.size.x + Thumb.GetSpriteRenderer ().sprite.bounds.size.x);
						scale = ProgressBG.transform.localScale;
						scale.x = deltaSize;
						ProgressBG.transform.localScale = scale;
						
						//Position.
						float deltaPos;
						Vector3 position;
						// The fill is centered halfway between the sprite's left edge and the
						// thumb: extents of 2 with the thumb at -1 put it at -1.5.
						deltaPos = (-spriteRenderer.sprite.bounds.extents.x + Thumb.transform.localPosition.x) / 2;
						position = ProgressBG.transform.localPosition;
						position.x = deltaPos;
						ProgressBG.transform.localPosition = position;
					}
				}
			}
	}
	
	public override float GetCurrentValue ()
	{
		return Mathf.Round (currentValue * 100) / 100;
	}
	
	public override void PerformAction ()
	{
		switch(onChangeAction)
		{
		case SliderAction.None:
			break;
		
		case SliderAction.Custom:
			if(actionRecipient)
				actionRecipient.SendMessage (callFunction, currentValue, SendMessageOptions.DontRequireReceiver);
			else
				SendMessage (callFunction, currentValue, SendMessageOptions.DontRequireReceiver);
			break;
		
		case SliderAction.SetVolume:
			// Volume becomes the value's fraction of maxValue, so 25 out of 100 gives 0.25,
			// whether or not a recipient is set.
			if(actionRecipient)
				AudioListener.volume = currentValue / maxValue;
			else
				AudioListener.volume = currentValue / maxValue;
			break;
		}
	}
}
