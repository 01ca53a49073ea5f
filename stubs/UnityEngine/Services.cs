// Stand-in for Unity's engine (UnityEngine): Input, Screen, PlayerPrefs, Resources, Debug, GUI, Gizmos, Physics and
// QualitySettings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the engine services the game calls: keys, touches and tilt come from the host's
	/// Engine state, PlayerPrefs is kept in a tab-separated file, and most other calls give fixed
	/// or empty results.
	/// </summary>
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; set; }
	}
	public enum KeyCode
	{
		Escape = 27
	}
	// Keys, touches and tilt come from the host (Engine.PressKey, SetTouches, Acceleration); the mouse is never pressed.
	public static class Input
	{
		public static bool multiTouchEnabled = true;
		public static bool GetKey(KeyCode k) { return Engine.keys.Contains(k); }
		/// <summary>
		/// Unlike Unity, where GetKeyUp is true only in the frame a key is released, this is true
		/// for as long as the key is held.
		/// </summary>
		public static bool GetKeyUp(KeyCode k) { return Engine.keys.Contains(k); }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string name) { return 0f; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static Vector3 acceleration { get { return Engine.Acceleration; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 540, where Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 540; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	// Kept in a file, one key a line: type, key and value separated by tabs, with \t, \n and \\ escaped.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		static string path;
		static bool loaded;
		static void Ensure() { if (!loaded) Load(null); }
		/// <summary>The file the store is kept in (host-facing; not in Unity).</summary>
		public static string FilePath { get { Ensure(); return path; } }
		internal static void Load(string file)
		{
			loaded = true;
			store.Clear();
			path = file ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.prefs");
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				if (p[0] == "i") store[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") store[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else store[key] = v;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
		public static void Save()
		{
			Ensure();
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> e in store)
			{
				string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
				string v = e.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(e.Value, CultureInfo.InvariantCulture);
				b.Append(type).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			try
			{
				string dir = Path.GetDirectoryName(Path.GetFullPath(path));
				if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
				File.WriteAllText(path, b.ToString(), new UTF8Encoding(false));
			}
			catch (Exception e) { Debug.LogError("PlayerPrefs: " + e.Message); }
		}
		static T Get<T>(string key, T def) { Ensure(); object v; return store.TryGetValue(key, out v) && v is T t ? t : def; }
		static void Set(string key, object value)
		{
			Ensure();
			object old;
			if (store.TryGetValue(key, out old) && Equals(old, value)) return;
			store[key] = value;
			// Each changed value is written to the file at once, where Unity writes on
			// PlayerPrefs.Save or on quit.
			Save();
		}
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { Ensure(); return store.ContainsKey(key); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		internal static void Clear() { loaded.Clear(); }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		// A host-registered asset, else Resources/<path>.txt as a TextAsset, else a blank art placeholder named after the path.
		public static Object Load(string path, Type type)
		{
			if (type == null) type = typeof(Object);
			Object o;
			if (Engine.prefabs.TryGetValue(path, out o) && !Object.IsNull(o))
			{
				if (type.IsInstanceOfType(o)) return o;
				if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
				return null;
			}
			string key = type.FullName + "|" + path;
			if (loaded.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// A missing Material, AudioClip or Texture gives a blank placeholder here, where
			// Unity's Resources.Load gives null.
			if ((type == typeof(Object) || type == typeof(TextAsset)) && File.Exists(file))
				o = new TextAsset(File.ReadAllText(file, Encoding.UTF8));
			else if (type == typeof(Material)) o = new Material(Shader.Find("Diffuse"));
			else if (type == typeof(AudioClip)) o = new AudioClip();
			else if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(256, 256);
			else if (type == typeof(Object)) o = new Object();
			else return null;
			o.name = path.Substring(path.LastIndexOf('/') + 1);
			loaded[key] = o;
			return o;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
		public static void UnloadAsset(Object asset) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message ?? "Null"); }
		/// <summary>
		/// Writes to standard output like Log, where Unity logs it as an error.
		/// </summary>
		public static void LogError(object message) { Console.Out.WriteLine(message ?? "Null"); }
	}

	// ---- immediate-mode GUI: only the button the host clicks answers ----
	public class GUIContent
	{
		public GUIContent(string text) { }
	}
	public class TextEditor
	{
		public GUIContent content = new GUIContent("");
		public void OnFocus() { }
		public void Copy() { }
	}
	public static class GUI
	{
		// True once for the button whose label the host clicked (Engine.ClickGui), during OnGUI.
		public static bool Button(Rect r, string text)
		{
			if (!Engine.inGUI || Engine.guiClick == null || Engine.guiClick != text) return false;
			Engine.guiClick = null;
			return true;
		}
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}

	// No colliders exist here: every cast answers "no hit".
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
	}

	public static class QualitySettings
	{
		internal static int level = 3;
		const int Levels = 6;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, Levels - 1); }
	}
}
