// Stands in for the Unity engine: input, time, screen, settings, application, keyboard, log, audio, attributes and enums.
// What a device or the player would do is recorded here, for the host to set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Set by the host; the button and key fields hold for one frame step
	public static class Input
	{
		public static Vector3 mousePosition;

		public static int mouseButtonDown = -1;

		public static int mouseButtonUp = -1;

		public static KeyCode keyUp;

		public static bool GetMouseButtonDown(int button)
		{
			return button == mouseButtonDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == mouseButtonUp;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return key == keyUp;
		}
	}

	public static class Time
	{
		public static float time;

		public static float deltaTime;

		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 800;

		public static int height = 600;

		public static bool fullScreen;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	// Levels 0 to 5
	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index)
		{
			level = Math.Clamp(index, 0, 5);
		}

		public static void IncreaseLevel()
		{
			SetQualityLevel(level + 1);
		}

		public static void DecreaseLevel()
		{
			SetQualityLevel(level - 1);
		}
	}

	// Records what was asked of the player
	public static class Application
	{
		public static bool isPlaying = true;

		public static int loadedLevel;

		public static string loadedLevelName = "";

		public static bool quitting;

		public static string openedURL;

		public static void LoadLevel(int index)
		{
			// Only records the index, unlike Unity, which loads that level.
			loadedLevel = index;
		}

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}

		public static void Quit()
		{
			// Only sets a flag, unlike Unity, where this closes the running player.
			quitting = true;
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
		}
	}

	// The on-screen keyboard: the host types into the one last opened, and closes it
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard lastOpened;

		public string text;

		public bool active = true;

		public bool wasCanceled;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			// The keyboard type is ignored and nothing is shown, unlike Unity, which opens an
			// on-screen keyboard on devices that have one.
			return lastOpened = new TouchScreenKeyboard { text = text };
		}
	}

	public static class Debug
	{
		public static readonly List<string> messages = new List<string>();

		public static void Log(object message)
		{
			Write("Log: " + message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Write("Error: " + message);
		}

		static void Write(string message)
		{
			messages.Add(message);
			Console.WriteLine(message);
		}

		/// <summary>
		/// Draws nothing, unlike Unity, which draws the ray as a line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 direction, Color color)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool playOnAwake = true;

		public bool isPlaying;

		public void Play()
		{
			// Only sets the flag, and no sound plays, unlike Unity.
			isPlaying = true;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type requiredType;

		public RequireComponent(Type requiredType)
		{
			this.requiredType = requiredType;
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor,
		Depth,
		Nothing,
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp,
	}

	public enum TouchScreenKeyboardType
	{
		Default,
		URL,
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}
}
