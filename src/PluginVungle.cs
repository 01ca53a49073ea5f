using UnityEngine;

/// <summary>
/// Vungle provider, reported as Id 3. Vungle plays video only: a plain play serves the
/// interstitial gift and an incentivized play the rewarded video. Banners and plain interstitials
/// are not supported.
/// </summary>
public class PluginVungle : MadPlugin
{
	private static string appId = "YOUR_VUNGLE_APP_ID";

	private bool isInitialized;

	private bool isIncentivized;

	private MadEventHandler madEventHandler;

	public int Id ()
	{
		return 3;
	}

	public void Init ()
	{
		// The guard keeps onAdFinishedEvent from being subscribed twice.
		if (!isInitialized) {
			Debug.Log ("Vungle Init");
			Vungle.onAdFinishedEvent += HandleAdFinished;
			Vungle.init (appId);
			isInitialized = true;
		}
	}

	public void ShowBanner (GoogleMobileAds.Api.AdSize size, int position)
	{
		Debug.Log ("Vungle ShowBanner");
	}

	public void HideBanner ()
	{
		Debug.Log ("Vungle HideBanner");
	}

	public bool HasInterstitial ()
	{
		return false;
	}

	public void ShowInterstitial (MadEventHandler handler)
	{
		Debug.Log ("Vungle ShowInterstitial");
	}

	public bool HasInterstitialGift ()
	{
		return Vungle.isAdvertAvailable ();
	}

	public void ShowInterstitialGift (MadEventHandler handler)
	{
		Play (handler, false);
	}

	public bool HasVideo ()
	{
		return Vungle.isAdvertAvailable ();
	}

	public void ShowVideo (MadEventHandler handler)
	{
		Debug.Log ("Vungle ShowVideo");
		Play (handler, true);
	}

	private void Play (MadEventHandler handler, bool incentivized)
	{
		this.madEventHandler = handler;
		this.isIncentivized = incentivized;
		Vungle.playAd (incentivized);
	}

	/// <summary>
	/// A rewarded play watched to the end is reported as rewarded before it is reported closed.
	/// </summary>
	void HandleAdFinished (bool completed)
	{
		Debug.Log ("Vungle HandleAdFinished:" + completed);
		MadEventHandler handler = this.madEventHandler;
		this.madEventHandler = null;
		if (handler != null) {
			if (completed && this.isIncentivized) {
				handler.OnAdRewarded ();
			}
			handler.OnAdClosed ();
		}
	}
}
