/*
 * Keeps an object's x-to-y scale proportion fixed while it is resized in the editor. Awake records
 * the world scale in oldSize. Each edit-mode Update corrects the local scale against that record,
 * then stores the new world scale as the next reference. In play mode Update does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("EGUI/Utility/Keep Aspect Ratio")]
public class AspectRatioKeeper : MonoBehaviour
{
	public  bool keepAspect = true;
	[HideInInspector]
	public  Vector3 oldSize;
	
	public virtual
	void Awake ()
	{
		oldSize = transform.lossyScale;
	}
	
	public virtual
	void Update ()
	{
		// Runs only outside play mode. oldSize is refreshed after each correction so the next
		// frame compares against the corrected scale.
		if (!Application.isPlaying)
		{
			KeepAspectRatio ();
			oldSize = transform.lossyScale;
		}
	}
	
	public virtual
	void KeepAspectRatio ()
	{
		if (keepAspect)
		{
			// Acts only when the world x/y ratio differs from the recorded one. The axis that
			// moved is kept, and the other axis is rescaled by the same factor.
			if (transform.lossyScale.x / transform.lossyScale.y != oldSize.x / oldSize.y)
			{
				if (transform.lossyScale.x / transform.lossyScale.y > oldSize.x / oldSize.y)
				{
					// If x grew relative to y because y shrank, x is shrunk by the y factor.
					// Otherwise y follows x. Example with no parent scale: oldSize (2,1,1) and new
					// (4,1,1) give ratio 4 > 2, y is unchanged, so local y becomes 1 × 4/2 = 2 and
					// the ratio is back to 2.
					if (transform.lossyScale.y < oldSize.y)
					{
						var newScale = transform.localScale.x * (transform.lossyScale.y / oldSize.y);
						var tempScale = transform.localScale;
							tempScale.x = newScale;
							transform.localScale = tempScale;
					}
					else 
					{
						var newScale = transform.localScale.y * (transform.lossyScale.x / oldSize.x);
						var tempScale = transform.localScale;
							tempScale.y = newScale;
							transform.localScale = tempScale;
					}
				}
				else
				{
					// Mirror case for a falling ratio: if y grew, x is enlarged by the y factor;
					// otherwise y is shrunk by the x factor.
					if (transform.lossyScale.y > oldSize.y)
					{
						var newScale = transform.localScale.x * (transform.lossyScale.y / oldSize.y);
						var tempScale = transform.localScale;
							tempScale.x = newScale;
							transform.localScale = tempScale;
					}
					else 
					{
						var newScale = transform.localScale.y * (transform.lossyScale.x / oldSize.x);
						var tempScale = transform.localScale;
							tempScale.y = newScale;
							transform.localScale = tempScale;
					}
				}
			}
		}
	}
	
	public virtual
	void Main ()
	{
	}

}
