/*
 * Toggles controlledObject's active state when buttonCode is released or when a left click hits
 * triggerObject. It can freeze game time while the object is shown.
 */
using UnityEngine;

[AddComponentMenu("EGUI/Utility/Show by...")]
public class ShowBy : MonoBehaviour
{
	public GameObject controlledObject;
	public KeyCode buttonCode = KeyCode.Escape;
	public GameObject triggerObject;
	public bool pauseIfShown;

public virtual
void Update () 
{
	// The click raycast runs only on the frame the mouse button goes down, because the &&
	// short-circuits.
	if (Input.GetKeyUp (buttonCode) || (Input.GetMouseButtonDown (0) && RaycastTrigger ()))
	{
		if (controlledObject)
		{
		controlledObject.SetActive (!controlledObject.activeSelf);
			
			// timeScale is set to 0 when the object becomes active and to 1 when it is hidden.
			if (pauseIfShown)
				if (controlledObject.activeSelf) Time.timeScale = 0f; else Time.timeScale = 1f;
		}
		else Debug.Log ("Nothing to show. Please check controlledObject property in " + gameObject.name);
	}
}

public virtual
bool RaycastTrigger ()
{
	// Casts from the main camera through the cursor. Only the nearest collider counts, so another
	// collider in front of triggerObject blocks the click.
	Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
	ray.direction = ray.direction.normalized;
	
	RaycastHit hit = new RaycastHit();	
	
	if (Physics.Raycast (ray, out hit, Mathf.Infinity))
	{
		Debug.DrawRay (ray.origin, ray.direction * 1000f, Color.red);
	
		if (hit.collider.gameObject == triggerObject)
			 return true;
	}
	return false;
}

public virtual
void Main ()
{

}
}
