using System;

/// <summary>
/// Short messages for the player, shown as an Android toast through Mad.
/// </summary>
public class MemoryCString
{
	/// <summary>
	/// Shows text as a toast; onShown, when given, runs after it has been handed on.
	/// </summary>
	public static void showAsToast(string text, Action onShown)
	{
		Mad.Instance.ShowToast(text);
		if (onShown != null)
		{
			onShown();
		}
	}
}
