// Stand-in for the Vungle Unity SDK as PluginVungle uses it.
using System;
using UnityEngine;

/// <summary>
/// init caches an ad after about 2 s; a played ad ends on the next frame, raising onAdFinishedEvent
/// (true: watched to the end), and the next ad is cached at once.
/// </summary>
public static class Vungle
{
	static bool started, cached;

	public static event Action<bool> onAdFinishedEvent;

	public static void init(string appId)
	{
		if (started)
			return;
		started = true;
		AdNetworks.Fill(() => cached = true);
	}

	public static bool isAdvertAvailable() { return cached && !AdNetworks.FailAll; }

	public static void playAd(bool incentivized)
	{
		if (!isAdvertAvailable())
			return;
		AdNetworks.Shows("Vungle", incentivized ? "rewarded video" : "video");
		Engine.Post(() =>
		{
			if (onAdFinishedEvent != null) onAdFinishedEvent(true);
		});
	}
}
