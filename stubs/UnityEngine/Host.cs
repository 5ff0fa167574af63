// Stands in for the Unity engine's player loop: what the host (the example, a test) calls to step frames,
// send the mouse, make prefabs and clear the scene. The stand-in's state is static: one scene at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		// Invoke calls and coroutines waiting for their time
		static readonly List<(float time, MonoBehaviour owner, Action action)> pending = new List<(float, MonoBehaviour, Action)>();

		internal static void Schedule(MonoBehaviour owner, float seconds, Action action)
		{
			pending.Add((Time.time + seconds, owner, action));
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner && routine.MoveNext())
			{
				Schedule(owner, routine.Current is WaitForSeconds wait ? wait.seconds : 0, () => Resume(owner, routine));
			}
		}

		// One frame: Start once, then Update, FixedUpdate and LateUpdate of every enabled behaviour on an active object,
		// then the Invoke calls and coroutines that are due; clears the one-frame input
		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (string message in new[] { "Start", "Update", "FixedUpdate", "LateUpdate" })
			{
				foreach (MonoBehaviour behaviour in GameObject.all.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray())
				{
					if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy && (message == "Start") != behaviour.started)
					{
						behaviour.started = true;
						behaviour.Call(message);
					}
				}
			}
			foreach (var due in pending.Where(entry => entry.time <= Time.time).ToArray())
			{
				pending.Remove(due);
				if (due.owner)
				{
					due.action();
				}
			}
			Input.mouseButtonDown = -1;
			Input.mouseButtonUp = -1;
			Input.keyUp = KeyCode.None;
		}

		// Mouse enter, down and, a frame later, up over the object
		public static void Click(GameObject target)
		{
			Send(target, "OnMouseEnter");
			Input.mouseButtonDown = 0;
			Send(target, "OnMouseDown");
			Step(0.02f);
			Input.mouseButtonUp = 0;
			Send(target, "OnMouseUpAsButton");
			Step(0.02f);
		}

		// Mouse down at the mouse's place, a drag to the screen point, and up
		public static void Drag(GameObject target, Vector3 screenPoint)
		{
			Input.mouseButtonDown = 0;
			Send(target, "OnMouseDown");
			Step(0.02f);
			Input.mousePosition = screenPoint;
			Send(target, "OnMouseDrag");
			Step(0.02f);
			Input.mouseButtonUp = 0;
			Send(target, "OnMouseUpAsButton");
			Step(0.02f);
		}

		static void Send(GameObject target, string message)
		{
			target.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
		}

		// An asset outside the scene: Instantiate makes live clones of it
		public static GameObject Prefab(string name)
		{
			return new GameObject(name) { asset = true };
		}

		// Empties the scene and puts the engine's state back as at launch
		public static void Clear()
		{
			foreach (GameObject go in GameObject.all.ToArray())
			{
				GameObject.Destroy(go);
			}
			pending.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Input.mousePosition = Vector3.zero;
			Screen.SetResolution(800, 600, false);
			QualitySettings.SetQualityLevel(0);
			Cursor.visible = true;
			AudioListener.volume = 1;
			Application.isPlaying = true;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Application.quitting = false;
			Application.openedURL = null;
			TouchScreenKeyboard.lastOpened = null;
			Debug.messages.Clear();
		}
	}
}
