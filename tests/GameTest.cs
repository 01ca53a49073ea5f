using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a fresh process would: the game's and the stand-ins' statics at
/// their first values, an empty saved game, and the console captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter Output = new StringWriter ();
	protected readonly string Prefs = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid () + ".prefs");

	static Dictionary<FieldInfo, object> firstValues;

	protected GameTest ()
	{
		if (firstValues == null) {
			firstValues = new Dictionary<FieldInfo, object> ();
			foreach (Type t in typeof(Welcome).Assembly.GetTypes ().Concat (typeof(UILabel).Assembly.GetTypes ())) {
				if (t.IsGenericTypeDefinition || t == typeof(Engine)) {
					continue;
				}
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (!f.IsLiteral && !f.IsInitOnly) {
						firstValues [f] = Copy (f.GetValue (null));
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> first in firstValues) {
			first.Key.SetValue (null, Copy (first.Value));
		}
		Console.SetOut (Output);
	}

	/// <summary>Collections are copied so that a test's changes don't reach the next test.</summary>
	static object Copy (object value)
	{
		if (value is Array) {
			return ((Array)value).Clone ();
		}
		if (value is ICollection && !(value is UnityEngine.Object)) {
			return Activator.CreateInstance (value.GetType (), value);
		}
		return value;
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		File.Delete (Prefs);
	}

	/// <summary>Starts the game on a scene; a second call is a restart that keeps the saved game.</summary>
	protected void Start (string scene = "Welcome")
	{
		Shell.Start (scene, Prefs);
	}

	protected void Run (params string[] commands)
	{
		foreach (string c in commands) {
			Shell.Run (c);
		}
	}

	/// <summary>Runs tenths of a second until done, at most the given seconds.</summary>
	protected void Until (Func<bool> done, float seconds = 60)
	{
		for (int i = 0; i < seconds * 10 && !done (); i++) {
			Run ("wait 0.1");
		}
		Assert.True (done ());
	}

	protected static GameObject Find (string name)
	{
		return Shell.Find (name);
	}

	protected static string Text (string name)
	{
		return Find (name).GetComponent<UILabel> ().text;
	}

	protected static void NoErrors ()
	{
		Assert.Empty (Engine.Errors);
	}
}
