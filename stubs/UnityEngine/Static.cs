// Stand-in for Unity's static services: Time, Input, Screen, Application, Debug and Resources.
// The host sets the input and the network state for each frame. Only the members the game's
// scripts call. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public enum KeyCode { None, Escape, I, J, K, L }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] touchList = new Touch[0];
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static Vector3 accelerationValue;
		internal static bool mouseButton;
		internal static Vector3 mousePositionValue;

		public static bool compensateSensors;
		public static Touch[] touches { get { return touchList; } }
		public static int touchCount { get { return touchList.Length; } }
		public static Vector3 acceleration { get { return accelerationValue; } }
		public static Vector3 mousePosition { get { return mousePositionValue; } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
	}

	public static class Screen
	{
		internal static int widthValue = 768, heightValue = 1024;
		public static int width { get { return widthValue; } }
		public static int height { get { return heightValue; } }

		/// <summary>
		/// The fullscreen argument is ignored and only the stored size changes, unlike Unity, which
		/// also switches the fullscreen mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			widthValue = width;
			heightValue = height;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static string pendingLevel;
		internal static string loadedLevel = string.Empty;
		internal static bool quitRequested;

		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath = ".";
		public static string loadedLevelName { get { return loadedLevel; } }

		// The scene changes at the end of the frame, as in Unity.
		public static void LoadLevel(string name) { pendingLevel = name; }

		public static void OpenURL(string url) { Engine.Print("url: " + url); }

		public static void Quit()
		{
			quitRequested = true;
			Engine.Print("quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log: " + message); }
		public static void LogError(object message) { Engine.Print("error: " + message); }
		/// <summary>
		/// Does nothing, while Unity pauses the editor here.
		/// </summary>
		public static void Break() { }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

		// Returns what the current scene registered under that name, or null.
		public static Object Load(string path)
		{
			Object found;
			return registered.TryGetValue(path, out found) ? found : null;
		}

		/// <summary>
		/// Does nothing and returns nothing, unlike Unity, which unloads unreferenced assets and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}
