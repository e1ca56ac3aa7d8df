// Stand-in for the Unity engine (UnityEngine): Input, Time, Screen, Application, Resources, PlayerPrefs, Debug,
// script attributes, ScriptableObject, UnityException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Input, time, scene loading and resources read from Engine and the values the host sets each
	/// frame, and only the keys listed in KeyCode exist.
	/// </summary>
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch (int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			this.fingerId = fingerId; this.position = position; this.deltaPosition = deltaPosition; this.phase = phase;
		}
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// What the host set with Engine.KeyUp/Mouse/Touches holds for the next frame only; the mouse position stays.
	public static class Input
	{
		internal static List<KeyCode> nextKeysUp = new List<KeyCode> (), keysUp = new List<KeyCode> ();
		internal static bool nextMouse, mouse, mouseDown, mouseUp;
		internal static Vector3 nextMousePosition;
		internal static Touch[] nextTouches = new Touch[0], current = new Touch[0];

		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get { return (Touch[])current.Clone (); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch (int index) { return current[index]; }
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains (key); }
		/// <summary>
		/// Only the left button (0) is tracked; any other button always reads false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }

		internal static void NextFrame ()
		{
			keysUp = nextKeysUp;
			nextKeysUp = new List<KeyCode> ();
			bool was = mouse;
			mouse = nextMouse;
			nextMouse = false;
			mouseDown = mouse && !was;
			mouseUp = !mouse && was;
			mousePosition = nextMousePosition;
			current = nextTouches;
			nextTouches = new Touch[0];
		}
		internal static void Reset ()
		{
			nextKeysUp.Clear (); keysUp.Clear ();
			nextMouse = mouse = mouseDown = mouseUp = false;
			nextMousePosition = Vector3.zero; mousePosition = Vector3.zero;
			nextTouches = current = new Touch[0];
			multiTouchEnabled = true;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return Engine.FrameLength; } }
		public static int frameCount { get { return Engine.frame; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Settable here so the host can pick a size; in Unity these are read-only and change
		/// through Screen.SetResolution.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get { return Engine.LoadedScene; } }
		public static int loadedLevel { get { return Engine.sceneOrder.IndexOf (Engine.LoadedScene); } }

		// Applied at the end of the frame; an unknown scene logs an error and nothing loads.
		public static void LoadLevel (string name)
		{
			if (!Engine.HasScene (name)) { Debug.LogError ("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			Engine.pendingLevel = name;
		}
		public static void LoadLevel (int index)
		{
			if (index < 0 || index >= Engine.sceneOrder.Count) { Debug.LogError ("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			LoadLevel (Engine.sceneOrder[index]);
		}
		public static void Quit () { Engine.Quit (); }
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			Object o;
			return Engine.prefabs.TryGetValue (path, out o) ? o : null;
		}
	}

	// Kept in memory; written on every change to the file named by PLAYERPREFS_FILE (lines "type<TAB>key<TAB>value", escaped).
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> prefs;
		static string FilePath { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE"); } }

		static Dictionary<string, KeyValuePair<char, string>> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, KeyValuePair<char, string>> ();
				string f = FilePath;
				if (string.IsNullOrEmpty (f) || !File.Exists (f)) return prefs;
				foreach (string line in File.ReadAllLines (f)) {
					string[] p = line.Split ('\t');
					if (p.Length == 3 && p[0].Length == 1) prefs[Unescape (p[1])] = new KeyValuePair<char, string> (p[0][0], Unescape (p[2]));
				}
				return prefs;
			}
		}
		static string Escape (string s) { return s.Replace ("\\", "\\\\").Replace ("\t", "\\t").Replace ("\n", "\\n").Replace ("\r", "\\r"); }
		static string Unescape (string s)
		{
			var sb = new StringBuilder ();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append (c);
			}
			return sb.ToString ();
		}
		static string Get (string key, char type)
		{
			KeyValuePair<char, string> v;
			return Prefs.TryGetValue (key, out v) && v.Key == type ? v.Value : null;
		}
		/// <summary>
		/// Every Set, DeleteKey and DeleteAll rewrites the file at once, where Unity keeps changes
		/// in memory until Save or quitting.
		/// </summary>
		static void Set (string key, char type, string value) { Prefs[key] = new KeyValuePair<char, string> (type, value); Save (); }

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { string v = Get (key, 'i'); return v == null ? defaultValue : int.Parse (v, CultureInfo.InvariantCulture); }
		public static float GetFloat (string key) { return GetFloat (key, 0f); }
		public static float GetFloat (string key, float defaultValue) { string v = Get (key, 'f'); return v == null ? defaultValue : float.Parse (v, CultureInfo.InvariantCulture); }
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue) { return Get (key, 's') ?? defaultValue; }
		public static void SetInt (string key, int value) { Set (key, 'i', value.ToString (CultureInfo.InvariantCulture)); }
		public static void SetFloat (string key, float value) { Set (key, 'f', value.ToString ("R", CultureInfo.InvariantCulture)); }
		public static void SetString (string key, string value) { Set (key, 's', value ?? ""); }
		public static bool HasKey (string key) { return Prefs.ContainsKey (key); }
		public static void DeleteKey (string key) { Prefs.Remove (key); Save (); }
		public static void DeleteAll () { Prefs.Clear (); Save (); }
		public static void Save ()
		{
			string f = FilePath;
			if (string.IsNullOrEmpty (f)) return;
			var lines = new List<string> ();
			foreach (var kv in Prefs) lines.Add (kv.Value.Key + "\t" + Escape (kv.Key) + "\t" + Escape (kv.Value.Value));
			File.WriteAllLines (f, lines);
		}
		// Engine.Reset: forget what is in memory (read again from the file on next use); deleteFile removes the file.
		internal static void Reset (bool deleteFile)
		{
			prefs = null;
			string f = FilePath;
			if (deleteFile && !string.IsNullOrEmpty (f) && File.Exists (f)) File.Delete (f);
		}
	}

	// Every line goes to standard output and Engine.Logs; errors are marked "Error: ".
	public static class Debug
	{
		public static void Log (object message) { Write (message == null ? "Null" : message.ToString ()); }
		public static void LogWarning (object message) { Write ("Warning: " + message); }
		public static void LogError (object message) { Write ("Error: " + message); }
		static void Write (string line)
		{
			Console.WriteLine (line);
			Engine.Logs.Add (line);
		}
	}

	[AttributeUsage (AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute (float min, float max) { this.min = min; this.max = max; }
	}

	public class ScriptableObject : Object { }

	public class UnityException : Exception
	{
		public UnityException () { }
		public UnityException (string message) : base (message) { }
	}
}
