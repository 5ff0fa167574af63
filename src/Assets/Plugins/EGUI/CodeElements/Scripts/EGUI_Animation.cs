/*
 * Plays a keyframe animation on a GUI element's transform and sprite color. Each key holds
 * position, rotation, scale and color offsets, plus the time spent moving from that key to the
 * next. Init normalizes the keys and binds the target, and Prepare records the resting state and
 * jumps to the first key. Play is then called every frame to advance keys and interpolate between
 * the current and next key. The resting state captured in Prepare is shared with Play, which
 * interpolates relative to it and restores it when a non-looped animation ends.
 */
using UnityEngine;
[System.Serializable]
public class EGUI_Animation
{
    // Animation's type
    public AnimationType type;

    // True, in order to start animation back, when it was played. It's similar to Unity3D legacy animations
    public bool looped;

    // Animation settings
    public bool animatePosition = true;

    public bool animateRotation = true;

    public bool animateScale = true;

    public bool animateColor = true;

    //Animation frames
    public AnimationKey[] animationKeys;

    // Current and next animation frames animation preparation
    private int currentKey;

    /// <summary>
    /// Index of the key being blended toward: normally currentKey + 1, but 0 while a looped
    /// animation blends its last key back to the first.
    /// </summary>
    private int nextKey;

    // Animation finish flag
    private bool finished = true;

    // Target to apply animation on
    private Transform transform;

    // Target renderer to apply animation on
    // Internal usage only
    private SpriteRenderer spriteRenderer;

    // For calculating animationKeys.animationTime
    private float startTime;

    // These values are obained from prepare method to make things faster. Saves a lot of CPU consumption
    private Vector3 initialPosition;

    private float initialRotation;

    private Vector3 initialScale;

    /// <summary>
    /// Turns key position offsets, given as fractions, into local units; an offset of 0.25 with a
    /// parent width of 4 moves the element 1 unit.
    /// </summary>
    private Vector2 parentSize;

    private Camera guiCamera;

    // Constructor for applying new animation in play time
    public EGUI_Animation(EGUI_Animation reference)
    {
        animatePosition = reference.animatePosition;
        animateRotation = reference.animateRotation;
        animateScale = reference.animateScale;
        animateColor = reference.animateColor;
        type = reference.type;
        looped = reference.looped;
        // Keys are deep-copied because Init rewrites key times, colors and scales in place, so
        // this changes only this instance and not the reference animation.
        animationKeys = new AnimationKey[reference.animationKeys.Length];
        for (var i = 0; i < animationKeys.Length; i++)
        {
            animationKeys[i] = new AnimationKey(reference.animationKeys[i]);
        }
    }

    public EGUI_Animation()
    {
    }

    // Point GUI object to an animated object
    public virtual void Init(Transform objectTransform, SpriteRenderer sprite, float speedModifier)
    {
        // Init must run before Prepare, since Prepare uses the transform and camera bound here.
        finished = false;
        foreach (AnimationKey animationKey in animationKeys)
        {
            // Prepare keys colors
            if (animationKey.color == new Color(0, 0, 0, 0))
            {
                // A key whose color has all four components at zero is treated as white, so it
                // neither tints nor hides the sprite.
                animationKey.color = Color.white;
            }
            //Prepare keys scale
            if (animationKey.scale == Vector2.zero)
            {
                // A zero scale is treated as unscaled rather than collapsing the element.
                animationKey.scale = new Vector2(1, 1);
            }
            //Prepare keys time
            if (animationKey.animationTime <= 0)
            {
                // Keys with no positive duration get 0.1 seconds, which also keeps Play's
                // interpolation fraction from dividing by zero.
                animationKey.animationTime = 0.1f;
            }
            if (speedModifier > 0)
            {
                // Durations are multiplied, so a modifier above 1 slows the animation: a 0.5 s key
                // with modifier 2 lasts 1 s. Each call to Init multiplies again.
                animationKey.animationTime *= speedModifier;
            }
        }
        spriteRenderer = sprite;
        transform = objectTransform;
        guiCamera = ((EGUI_Manager)UnityEngine.Object.FindObjectOfType(typeof(EGUI_Manager))).GetComponent<Camera>();
    }

    // Prepare animation
    public virtual void Prepare(float animationDelay)
    {
        // With no keys nothing is prepared, and finished keeps its previous value.
        if (animationKeys.Length <= 0)
        {
            return;
        }
        finished = false;
        // Prepare animation position
        if (animatePosition)
        {
            initialPosition = transform.localPosition;
            // The last key is forced to zero offset so the animation ends at the element's resting
            // position.
            animationKeys[animationKeys.Length - 1].position = Vector3.zero;
            if (!transform.parent || !transform.parent.GetComponent<Renderer>())
            {
                // Without a rendered parent, the world point of viewport coordinate (1.5, 1.5) at
                // the near plane is used as the offset scale.
                parentSize = guiCamera.ViewportToWorldPoint(new Vector3(1.5f, 1.5f, guiCamera.nearClipPlane));
            }
            else
            {
                // The parent's renderer bounds are divided by its lossy scale, giving its size in
                // the parent's own local units.
                parentSize = new Vector2(transform.parent.GetComponent<Renderer>().bounds.size.x / transform.parent.lossyScale.x, transform.parent.GetComponent<Renderer>().bounds.size.y / transform.parent.lossyScale.y);
            }
            // The first key's offset is applied at once, so the element shows the first frame even
            // while a delay is pending.
            var animX = transform.localPosition.x + animationKeys[0].position.x * parentSize.x;
            transform.localPosition = new Vector3(animX, transform.localPosition.y, transform.localPosition.z);
            var animY = transform.localPosition.y + animationKeys[0].position.y * parentSize.y;
            transform.localPosition = new Vector3(transform.localPosition.x, animY, transform.localPosition.z);
        }
        // Prepare animation rotation
        if (animateRotation)
        {
            initialRotation = transform.localEulerAngles.z;
            // The last key's rotation is zeroed so the animation ends at the initial angle.
            animationKeys[animationKeys.Length - 1].rotation = 0;
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, animationKeys[0].rotation);
        }
        // Prepare animation scale
        if (animateScale)
        {
            initialScale = transform.localScale;
            // initialScale was just copied from localScale, so for non-zero scales these ratios
            // are 1 and the animation ends at the resting scale.
            animationKeys[animationKeys.Length - 1].scale.x = transform.localScale.x / initialScale.x;
            animationKeys[animationKeys.Length - 1].scale.y = transform.localScale.y / initialScale.y;
            var animScaleX = transform.localScale.x * animationKeys[0].scale.x;
            transform.localScale = new Vector3(animScaleX, transform.localScale.y, transform.localScale.z);
            var animScaleY = transform.localScale.y * animationKeys[0].scale.y;
            transform.localScale = new Vector3(transform.localScale.x, animScaleY, transform.localScale.z);
        }
        // Prepare animation color
        if (animateColor && spriteRenderer)
        {
            // The last key takes the sprite's current color, so the animation ends on it and Play
            // restores it on finish.
            animationKeys[animationKeys.Length - 1].color = spriteRenderer.color;
            spriteRenderer.color = animationKeys[0].color;
        }
        currentKey = 0;
        nextKey = currentKey + 1;
        // A positive delay holds the element on the first key, because the interpolation fractions
        // in Play stay negative and are clamped to 0 until the delay passes.
        startTime = Time.time + animationDelay;
    }

    // Play animation
    public virtual void Play()
    {
        // Runs until the last key is reached; a looped animation keeps running.
        if (currentKey < animationKeys.Length - 1 || looped)
        {
            // startTime is advanced by the finished key's time rather than reset, so overshoot
            // from a long frame carries into the next key.
            if (Time.time >= startTime + animationKeys[currentKey].animationTime)
            {
                // Switch to animation next frame
                startTime += animationKeys[currentKey].animationTime;
                currentKey += 1;
                if (currentKey < animationKeys.Length - 1)
                {
                    nextKey = currentKey + 1;
                }
                else
                {
                    // Restart animation on looped
                    if (looped)
                    {
                        // With 3 keys, reaching key 2 sets nextKey to 0 so key 2 blends back to
                        // key 0. Passing key 2 makes currentKey 3, and since nextKey is already 0
                        // it wraps to key 0 with nextKey 1.
                        if (nextKey != 0)
                        {
                            nextKey = 0;
                        }
                        else
                        {
                            currentKey = 0;
                            nextKey = currentKey + 1;
                        }
                        // In the looped case the clock restarts at the current time instead of
                        // carrying overshoot.
                        startTime = Time.time;
                    }
                    else
                    {
                        // Set item in default state
                        if (animatePosition)
                        {
                            // A non-looped animation snaps back to the state recorded in Prepare.
                            transform.localPosition = initialPosition;
                        }
                        if (animateRotation)
                        {
                            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, initialRotation);
                        }
                        if (animateScale)
                        {
                            transform.localScale = initialScale;
                        }
                        if (animateColor && spriteRenderer)
                        {
                            spriteRenderer.color = animationKeys[animationKeys.Length - 1].color;
                        }
                        finished = true;
                    }
                }
            }
            else
            {
                // Each channel is written only when the two keys differ, so a channel whose keys
                // are equal keeps whatever value other code gives it.
                if (animatePosition && animationKeys[currentKey].position != animationKeys[nextKey].position)
                {
                    // The fraction is the time spent in the current key over its duration, clamped
                    // to 0..1 by Lerp; 0.1 s into a 0.4 s key gives 0.25.
                    var animPosition = Vector2.Lerp(animationKeys[currentKey].position, animationKeys[nextKey].position, (Time.time - startTime) / animationKeys[currentKey].animationTime);
                    transform.localPosition = new Vector3(initialPosition.x + animPosition.x * parentSize.x, initialPosition.y + animPosition.y * parentSize.y, initialPosition.z);
                }
                if (animateRotation && animationKeys[currentKey].rotation != animationKeys[nextKey].rotation)
                {
                    // LerpAngle turns the short way across the 0/360 boundary.
                    var animRotation = Mathf.LerpAngle(initialRotation + animationKeys[currentKey].rotation, initialRotation + animationKeys[nextKey].rotation, (Time.time - startTime) / animationKeys[currentKey].animationTime);
                    transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, animRotation);
                }
                if (animateScale && (animationKeys[currentKey].scale.x != animationKeys[nextKey].scale.x || animationKeys[currentKey].scale.y != animationKeys[nextKey].scale.y))
                {
                    var animScaleX = Mathf.Lerp(animationKeys[currentKey].scale.x * initialScale.x, animationKeys[nextKey].scale.x * initialScale.x, (Time.time - startTime) / animationKeys[currentKey].animationTime);
                    transform.localScale = new Vector3(animScaleX, transform.localScale.y, transform.localScale.z);
                    var animScaleY = Mathf.Lerp(animationKeys[currentKey].scale.y * initialScale.y, animationKeys[nextKey].scale.y * initialScale.y, (Time.time - startTime) / animationKeys[currentKey].animationTime);
                    transform.localScale = new Vector3(transform.localScale.x, animScaleY, transform.localScale.z);
                }
                if (animateColor && spriteRenderer && animationKeys[currentKey].color != animationKeys[nextKey].color)
                {
                    spriteRenderer.color = Color.Lerp(animationKeys[currentKey].color, animationKeys[nextKey].color, (Time.time - startTime) / animationKeys[currentKey].animationTime);
                }
            }
        }
    }

    // Get animation duration
    public virtual float GetDuration()
    {
        float animationDuration = 0;
        // The last key's time is excluded, since the animation finishes when that key is reached.
        // Keys of 0.2, 0.3 and 0.5 s give 0.5.
        for (var i = 0; i < animationKeys.Length - 1; i++)
        {
            animationDuration += animationKeys[i].animationTime;
        }
        return animationDuration;
    }

    // Get animation duration without last frame
    public virtual float GetDurationWithoutLastFrame()
    {
        float animationDuration = 0;
        // This excludes the last two keys, so the same keys give 0.2.
        for (var i = 0; i < animationKeys.Length - 2; i++)
        {
            animationDuration += animationKeys[i].animationTime;
        }
        return animationDuration;
    }

    // Get remaining time to finish current animation
    public virtual float GetRemainingTime()
    {
        // startTime has already moved past the played keys, so with keys of 0.2, 0.3 and 0.5 s at
        // key 1 and 0.1 s in, this gives 0.5 - 0.1 - 0.2 = 0.2.
        float animationRemaining = GetDuration() - (Time.time - startTime);
        // Without the keys already played
        for (var i = 0; i < currentKey; i++)
        {
            animationRemaining -= animationKeys[i].animationTime;
        }
        return animationRemaining;
    }

    // Returns true if animation is finished
    public virtual bool IsFinished()
    {
        // finished starts true, so an animation that was never initialised reports as finished.
        return finished;
    }
}
