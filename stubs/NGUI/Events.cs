// Stand-in for NGUI's event and helper classes (UIEventListener, EventDelegate, NGUITools, NGUIText).
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	/// <summary>The object's listener, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>A callback kept as target and method name, as a prefab stores it, so a clone's target can be set.</summary>
[System.Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate() { }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (target != null)
			target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null)
				del.Execute();
	}
}

public static class NGUITools
{
	/// <summary>The UI sounds' volume, kept in PlayerPrefs under "Sound".</summary>
	public static float soundVolume
	{
		get { return PlayerPrefs.GetFloat("Sound", 1f); }
		set { PlayerPrefs.SetFloat("Sound", value); }
	}
}

public static class NGUIText
{
	static readonly Regex symbol = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?(?:b|i|u|s|c|sub|sup)|/url|url=[^\]]*)\]");

	/// <summary>The text without NGUI's markup: colours, [-], [b], [i], [u], [s], [c], [sub], [sup], [url=...] and their ends.</summary>
	public static string StripSymbols(string text)
	{
		return text == null ? null : symbol.Replace(text, "");
	}
}
