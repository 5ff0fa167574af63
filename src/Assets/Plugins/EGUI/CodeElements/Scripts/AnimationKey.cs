using UnityEngine;
[System.Serializable]
public class AnimationKey
{
    // Animation keys
    public float animationTime;

    // Color offset
    public Color color = Color.white;

    // Position offset
    public Vector2 position;

    // Rotation offset
    public float rotation;

    // Scale offset
    public Vector2 scale = new Vector2(1, 1);

    // Constructor for simple animation copy
    public AnimationKey(AnimationKey reference)
    {
        // All fields are value types, so the copy shares nothing with reference.
        animationTime = reference.animationTime;
        color = reference.color;
        position = reference.position;
        rotation = reference.rotation;
        scale = reference.scale;
    }

    /// <summary>
    /// Needed because declaring the copy constructor removes the implicit one.
    /// </summary>
    public AnimationKey()
    {
    }
}
