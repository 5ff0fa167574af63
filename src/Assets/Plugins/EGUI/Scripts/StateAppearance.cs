/*
 * Describes how an element looks and sounds in one state, and which animation from the manager
 * plays on entering that state. The copy constructor copies the visual fields, and SetAnimation
 * merges in animation settings. InitAnimation builds this state's own animation instance, which
 * GetAnimation then prepares and returns.
 */
using System;
using UnityEngine;

[Serializable]
public class StateAppearance {
	public Sprite sprite;
	
	public Color color;
	
	public float rotation;
	
	public Vector2 scale;
	
	public AudioClip sound;
	
	public AnimationType animationType;
	
	public float animationStartDelay;
	
	public float animationSpeedModifier;
	
	private EGUI_Animation animation;
	
	private bool initialized;
	
	/// <summary>
	/// Copies sprite, color, rotation, scale and sound only. Animation type, delay, speed modifier
	/// and any built animation keep their defaults.
	/// </summary>
	public StateAppearance ( StateAppearance reference )
	{
		if(!initialized)
		{
			color = Color.white;
			
			initialized = true;
		}
		
		sprite = reference.sprite;
		color = reference.color;
		rotation = reference.rotation;
		scale = reference.scale;
		if(!sound)
			sound = reference.sound;
	}
	
	public StateAppearance ()
	{
		if(initialized)
			return;
		
		// Color starts white rather than at Color's default of transparent black.
		color = Color.white;
		
		initialized = true;
	}
	
	public virtual void InitAnimation ( EGUI_Manager animator, Transform objectTransform, SpriteRenderer spriteRenderer )
	{
		// None and Default build nothing. Other types clone the manager's template, so each state
		// animates its own transform and renderer.
		if(animationType != AnimationType.None && animationType != AnimationType.Default)
		{
			EGUI_Animation animationBase = animator.GetAnimationByType (animationType);
			
			if(animationBase != null)
			{
				animation = new EGUI_Animation (animationBase);
				animation.Init (objectTransform, spriteRenderer, animationSpeedModifier);
			}	
			else
				Debug.LogWarning ("Animation " + animationType + " missed in the animator attached to object: " + animator.gameObject.name);
		}
	}
	
	public virtual float GetAnimationDuration ()
	{
		// Example: a 0.5 second animation with a 0.2 second start delay reports 0.7, and no
		// animation reports 0.
		return (animation == null) ? 0 : animation.GetDuration () + animationStartDelay;
	}
	
	public virtual float GetAnimationDurationTillLastFrame ()
	{
		return (animation == null) ? 0 : animation.GetDurationWithoutLastFrame () + animationStartDelay;
	}
	
	public virtual EGUI_Animation GetAnimation ()
	{
		if(animation != null && animationType != AnimationType.None)
		{
			// Prepare runs again with the start delay on every call.
			animation.Prepare (animationStartDelay);
			return animation;
		}
		else
			return null;
	}
	
	public virtual void SetAnimation ( StateAppearance reference )
	{
		// A reference set to Default leaves this state unchanged. Positive reference values are
		// multiplied into positive own values, so speed 2 with reference 1.5 becomes 3, while an
		// own speed of 0 simply takes 1.5. A reference value of 0 or less keeps the own value.
		if(reference.animationType != AnimationType.Default)
		{
			animationType = reference.animationType;
			
			if(reference.animationStartDelay > 0)
				if(animationStartDelay > 0)
					animationStartDelay = reference.animationStartDelay * animationStartDelay;
				else
					animationStartDelay = reference.animationStartDelay;
			
			if(reference.animationSpeedModifier > 0)
				if(animationSpeedModifier > 0)
					animationSpeedModifier = reference.animationSpeedModifier * animationSpeedModifier;
				else
					animationSpeedModifier = reference.animationSpeedModifier;
		}
	}
}
