// Stand-in for the Unity engine's runtime services (Time, Input, Screen, PlayerPrefs, Application,
// Debug, GUI, the iPhone helpers), which can't be had here. The device's state is what the caller
// sets; prefs live in memory for the process; GUI draws nothing but keeps what it was given.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time;
		public static float fixedTime;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	/// <summary>The device's input: state the caller sets.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		public static Vector3 mousePosition;
		/// <summary>Stand-in state: which mouse buttons are held.</summary>
		public static bool[] mouseButtons = new bool[3];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetMouseButton (int button) { return mouseButtons[button]; }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool showCursor = true;
	}

	/// <summary>In memory, for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values = new Dictionary<string, object>();
		public static bool HasKey (string key) { return _values.ContainsKey(key); }
		public static void DeleteAll () { _values.Clear(); }
		public static void SetInt (string key, int value) { _values[key] = value; }
		public static int GetInt (string key) { return GetInt(key, 0); }
		public static int GetInt (string key, int defaultValue) { return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetString (string key, string value) { _values[key] = value; }
		public static string GetString (string key) { return GetString(key, ""); }
		public static string GetString (string key, string defaultValue) { return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
	}

	public enum SystemLanguage { English, Russian, Unknown }

	public static class Application
	{
		/// <summary>The process culture's language: a Russian culture is a Russian device.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
				{
				case "ru": return SystemLanguage.Russian;
				case "en": return SystemLanguage.English;
				default: return SystemLanguage.Unknown;
				}
			}
		}
	}

	public static class Debug
	{
		public static void Log (object message) { System.Console.WriteLine(message); }
	}

	/// <summary>Draws nothing; keeps the last button's text and the last texture's place.</summary>
	public static class GUI
	{
		public static string lastButtonText;
		public static Rect lastTextureRect;
		public static bool Button (Rect position, string text) { lastButtonText = text; return false; }
		public static void DrawTexture (Rect position, Texture image) { lastTextureRect = position; }
	}

	public static class iPhoneUtils
	{
		public static void Vibrate () {}
	}

	public static class iPhoneKeyboard
	{
		public static bool hideInput;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
	}
}
