// Stand-in for the ad networks' servers behind the four ad SDK stand-ins: every network has fill unless a test turns it off.
using System;
using UnityEngine;

/// <summary>
/// Shared by the AdMob, Unity Ads, Chartboost and Vungle stand-ins. A network answers a load request
/// after about 2 s (Fill), as a network takes, and a shown ad opens, ends and closes on the next frame.
/// </summary>
public static class AdNetworks
{
	/// <summary>While true, every ad request fails and no ad counts as loaded ("No Video Ads").</summary>
	public static bool FailAll;

	/// <summary>Runs answer at the start of the first frame 2 s (unscaled) after now.</summary>
	internal static void Fill(Action answer)
	{
		Fill(answer, Time.realtimeSinceStartup + 2f);
	}

	static void Fill(Action answer, float at)
	{
		Engine.Post(() => { if (Time.realtimeSinceStartup >= at) answer(); else Fill(answer, at); });
	}

	internal static void Shows(string network, string what)
	{
		Debug.Log("[Ads] " + network + " shows " + what);
	}
}
