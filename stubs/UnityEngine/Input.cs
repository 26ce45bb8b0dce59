// Stand-in for the Unity engine: time, input (keys and touches) and the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0], next = new Touch[0];
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static int touchCount => current.Length;
		public static Touch[] touches => (Touch[])current.Clone();
		public static Touch GetTouch(int index) => current[index];
	}

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { F = 102 }

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		/// <summary>
		/// Both only store the value here; in Unity, setting them changes device sleep and screen
		/// rotation.
		/// </summary>
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; }
	}

	public enum ScreenOrientation { LandscapeLeft = 3 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
