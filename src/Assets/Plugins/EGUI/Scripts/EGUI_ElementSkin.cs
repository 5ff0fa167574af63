/*
 * Holds a skin's six state appearances and prepares them for one element. The copy constructor
 * clones each state's visual fields, and SetAnimations then merges another skin's animation
 * settings into those states. Prepare builds the animations against an EGUI_Manager and records
 * the renderer's current look as the initial state. Until Prepare runs, GetInitialState returns
 * null.
 */
using System;
using UnityEngine;

[Serializable]
public class EGUI_ElementSkin {
	public ElementType type;
	
	public StateAppearance awakeState;
		
	public StateAppearance hideState;
	
	public StateAppearance normalState;
	
	public StateAppearance pressedState;
	
	public StateAppearance hoverState;
	
	public StateAppearance lockedState;
	
	/// <summary>
	/// A snapshot of the sprite, color, rotation and scale taken in Prepare; it stays null until
	/// then.
	/// </summary>
	private StateAppearance initialState;
		
	/// <summary>
	/// Each state becomes a new StateAppearance, so later edits to this skin's states do not reach
	/// the reference's objects. Animation settings are not copied here.
	/// </summary>
	public EGUI_ElementSkin ( EGUI_ElementSkin reference )
	{
		type = reference.type;
		awakeState = new StateAppearance (reference.awakeState);
		hideState = new StateAppearance (reference.hideState);
		normalState = new StateAppearance (reference.normalState);
		pressedState = new StateAppearance (reference.pressedState);
		hoverState = new StateAppearance (reference.hoverState);
		lockedState = new StateAppearance (reference.lockedState);
	}
	
	/// <summary>
	/// Leaves every state null, so they must be assigned before SetAnimations or Prepare is called.
	/// </summary>
	public EGUI_ElementSkin ()
	{
	}
	
	public virtual void SetAnimations ( EGUI_ElementSkin reference )
	{
		awakeState.SetAnimation (reference.awakeState);
		hideState.SetAnimation (reference.hideState);
		normalState.SetAnimation (reference.normalState);
		pressedState.SetAnimation (reference.pressedState);
		hoverState.SetAnimation (reference.hoverState);
		lockedState.SetAnimation (reference.lockedState);
	}
	
	public virtual void Prepare ( EGUI_Manager animator, Transform objectTransform, SpriteRenderer spriteRenderer )
	{
		awakeState.InitAnimation (animator, objectTransform, spriteRenderer);
		hideState.InitAnimation (animator, objectTransform, spriteRenderer);
		normalState.InitAnimation (animator, objectTransform, spriteRenderer);
		pressedState.InitAnimation (animator, objectTransform, spriteRenderer);
		hoverState.InitAnimation (animator, objectTransform, spriteRenderer);
		lockedState.InitAnimation (animator, objectTransform, spriteRenderer);
		
		initialState = new StateAppearance ();
		
		initialState.sprite = spriteRenderer.sprite;
		initialState.color = spriteRenderer.color;
		// Only the z Euler angle is kept as rotation, and the Vector3 scale is narrowed to a
		// Vector2, dropping z.
		initialState.rotation = objectTransform.localEulerAngles.z;
		initialState.scale = objectTransform.localScale;
	}
	
	public virtual StateAppearance GetInitialState ()
	{
		return initialState;
	}
}
