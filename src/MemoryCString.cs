using System;
using UnityEngine;

/// <summary>
/// Short messages for the player, shown as an Android toast through Mad.
/// </summary>
public class MemoryCString
{
	/// <summary>
	/// Shows text as a toast (only logged while no Mad object is up); onShown, when given, runs
	/// after it has been handed on.
	/// </summary>
	public static void showAsToast(string text, Action onShown)
	{
		if (Mad.Instance != null)
		{
			Mad.Instance.ShowToast(text);
		}
		else
		{
			Debug.Log("Toast: " + text);
		}
		if (onShown != null)
		{
			onShown();
		}
	}
}
