using UnityEngine;

// Receives an element's Custom action, as a scene's script would
public class Recorder : MonoBehaviour
{
	public object received;

	/// <summary>
	/// Only the last value passed in is kept.
	/// </summary>
	public void Receive(object value)
	{
		received = value;
	}
}
