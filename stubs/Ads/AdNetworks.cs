// Stand-in for the ad networks' servers behind the four ad SDK stand-ins: every network has fill unless a test turns it off.

/// <summary>
/// Shared by the AdMob, Unity Ads, Chartboost and Vungle stand-ins. A network answers a request on the
/// next frame (Engine.Post), and a shown ad opens, ends and closes on the next frame.
/// </summary>
public static class AdNetworks
{
	/// <summary>While true, every ad request fails and no ad counts as loaded ("No Video Ads").</summary>
	public static bool FailAll;

	internal static void Shows(string network, string what)
	{
		UnityEngine.Debug.Log("[Ads] " + network + " shows " + what);
	}
}
