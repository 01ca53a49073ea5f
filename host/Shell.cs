using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: starts the game on a scene, runs the frames and carries out the
/// typed commands, one a line.
/// </summary>
public static class Shell
{
	public const int FPS = 30;

	/// <summary>Starts the game afresh on the given scene; prefsPath null keeps the saved store.</summary>
	public static void Start (string scene = "Welcome", string prefsPath = null)
	{
		Engine.Reset (prefsPath);
		Scenes.RegisterAll ();
		Application.LoadLevel (scene);
		Engine.Step ();
	}

	public static void Frames (int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++) {
			Engine.Step ();
		}
	}

	public static void Wait (float seconds)
	{
		Frames ((int)Math.Round (seconds * FPS));
	}

	/// <summary>
	/// The newest active object of that name, as a click lands on the dialog opened last; with n (from 1),
	/// the nth active one of that name in show's order.
	/// </summary>
	public static GameObject Find (string name, int n = 0)
	{
		GameObject[] named = Engine.SceneObjects.Where (go => go.name == name && go.activeInHierarchy).ToArray ();
		return n > 0 ? named.ElementAtOrDefault (n - 1) : named.LastOrDefault ();
	}

	/// <summary>"NAME" or "NAME N": the name, and N (from 1) or 0.</summary>
	static string Nth (string arg, out int n)
	{
		int i = arg.LastIndexOf (' ');
		if (i > 0 && int.TryParse (arg.Substring (i + 1), out n) && n > 0) {
			return arg.Substring (0, i);
		}
		n = 0;
		return arg;
	}

	public static bool Run (string line)
	{
		string[] parts = line.Trim ().Split (new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) {
			return true;
		}
		string arg = parts.Length > 1 ? parts [1] : "";
		switch (parts [0]) {
		case "click":
			Click (arg);
			break;
		case "key":
			Engine.PressKey ((KeyCode)Enum.Parse (typeof(KeyCode), arg, true));
			Frames (1);
			break;
		case "wait":
			Wait (Num (arg));
			break;
		case "touch":
			Touch (arg.Split (' '));
			break;
		case "tilt":
			Engine.Acceleration = new Vector3 (Num (arg), 0, 0);
			Frames (1);
			break;
		case "toggle":
			Toggle (arg);
			break;
		case "type":
			Type (arg);
			break;
		case "gui":
			Engine.ClickGui (arg);
			Frames (1);
			break;
		case "show":
			Show ();
			break;
		case "prefs":
			Console.Write (File.Exists (PlayerPrefs.FilePath) ? File.ReadAllText (PlayerPrefs.FilePath) : "");
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine ("unknown command: " + parts [0]);
			break;
		}
		return !Engine.QuitRequested;
	}

	static float Num (string s)
	{
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	static void Click (string arg)
	{
		int n;
		string name = Nth (arg, out n);
		GameObject go = n > 0 ? Find (name, n) : Engine.SceneObjects.LastOrDefault (o => o.name == name && o.activeInHierarchy && Clickable (o));
		if (go == null || !Clickable (go)) {
			Console.WriteLine ("no button " + arg);
			return;
		}
		try {
			go.GetComponent<UIEventListener> ().onClick (go);
		} catch (Exception e) {
			Engine.Report (e);	// Unity logs a handler's exception and carries on
		}
		Frames (1);
	}

	/// <summary>NGUI's camera reaches a button only through an enabled collider.</summary>
	static bool Clickable (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener> ();
		Collider collider = go.GetComponent<Collider> ();
		UIButton button = go.GetComponent<UIButton> ();
		return listener != null && listener.onClick != null && (collider == null || collider.enabled) && (button == null || button.isEnabled);
	}

	static void Touch (string[] a)
	{
		Vector2 pos = new Vector2 (Num (a [0]), Num (a [1]));
		int frames = Math.Max (2, (int)Math.Round (Num (a [2]) * FPS));
		for (int i = 0; i < frames; i++) {
			UnityEngine.Touch t = new UnityEngine.Touch ();
			t.fingerId = 0;
			t.position = pos;
			t.phase = i == 0 ? TouchPhase.Began : (i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary);
			Engine.SetTouches (t);
			Frames (1);
		}
		Engine.SetTouches ();
	}

	static void Toggle (string arg)
	{
		int n;
		GameObject go = Find (Nth (arg, out n), n);
		UIToggle toggle = go == null ? null : go.GetComponent<UIToggle> ();
		if (toggle == null) {
			Console.WriteLine ("no toggle " + arg);
			return;
		}
		toggle.value = !toggle.value;
		Frames (1);
	}

	static void Type (string arg)
	{
		string[] a = arg.Split (new[] { ' ' }, 2);
		GameObject go = Find (a [0]);
		UIInput input = go == null ? null : go.GetComponent<UIInput> ();
		if (input == null) {
			Console.WriteLine ("no input " + a [0]);
			return;
		}
		input.value = a.Length > 1 ? a [1] : "";
		input.Submit ();
		Frames (1);
	}

	/// <summary>Active objects that show something: labels with their text, sprites, buttons.</summary>
	public static void Show ()
	{
		Console.WriteLine ("[" + Application.loadedLevelName + "]");
		foreach (GameObject go in Engine.SceneObjects) {
			if (!go.activeInHierarchy) {
				continue;
			}
			UILabel label = go.GetComponent<UILabel> ();
			UISprite sprite = go.GetComponent<UISprite> ();
			string line = go.name;
			if (label != null && label.enabled) {
				line += " \"" + label.text + "\"";
			}
			if (sprite != null && !string.IsNullOrEmpty (sprite.spriteName)) {
				line += " [" + sprite.spriteName + "]";
			}
			if (Clickable (go)) {
				line += " (button)";
			}
			if (line != go.name) {
				Console.WriteLine ("  " + line);
			}
		}
	}
}
