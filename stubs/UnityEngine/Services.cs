// Stand-in for the Unity engine (not Unity's code): time, input, screen, prefs, logging and the other static services.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { None, Escape }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		/// <summary>One frame is 1/60 s of real time.</summary>
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float timeScale = 1;
		public static float time;
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR " + message); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { return prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "dungeon-save");
		/// <summary>Not Unity's: the scene last asked for, for the host to switch to after the frame.</summary>
		public static string requestedLevel;
		public static void LoadLevel(string name) { requestedLevel = name; }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool down, up, nextDown, nextUp, tapped;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		/// <summary>Not Unity's: the mouse goes down at a screen point (origin bottom left) on the next frame.</summary>
		public static void Press(float x, float y, bool releaseAfter = false)
		{
			mousePosition = new Vector3(x, y, 0);
			nextDown = true;
			tapped = releaseAfter;
		}
		/// <summary>Not Unity's: the mouse goes up on the next frame.</summary>
		public static void Release() { nextUp = true; }
		/// <summary>Not Unity's: the key is down for the next frame.</summary>
		public static void Press(KeyCode key) { nextKeys.Add(key); }

		internal static void NextFrame()
		{
			down = nextDown; up = nextUp;
			nextUp = down && tapped;
			nextDown = tapped = false;
			keys.Clear(); keys.UnionWith(nextKeys); nextKeys.Clear();
		}

		internal static void Clear() { down = up = nextDown = nextUp = tapped = false; keys.Clear(); nextKeys.Clear(); }
	}

	public static class GUI
	{
		/// <summary>True when the mouse went down inside the rect this frame; GUI rects count y from the top.</summary>
		public static bool Button(Rect position, string text)
		{
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
		public static void DrawTexture(Rect position, Texture2D image) { }
	}
}
