/// <summary>
/// Adapts the Chartboost SDK to the MadPlugin interface under id 4, serving interstitials and
/// rewarded video at the default location, while the banner calls only log and the gift calls offer
/// nothing. Init switches on automatic caching and subscribes the SDK events; when the SDK reports
/// initialization, both ad kinds are requested for the cache. ShowVideo keeps the handler it is
/// given so the later completion event can call OnAdRewarded on it, whereas ShowInterstitial does
/// not keep its handler. Most event handlers only log.
/// </summary>
public class PluginChartBoost : MadPlugin
{
		
	private bool isInitialized = false;
	/// <summary>
	/// Set by ShowVideo and kept afterwards, so the latest caller gets the reward; null until a
	/// video has been requested.
	/// </summary>
	private MadEventHandler madEventHandler;

	public bool HasInterstitial ()
	{
		// Reports whether the SDK has an interstitial ready at the default location; false until
		// one has been cached.
		bool has = ChartboostSDK.Chartboost.hasInterstitial (ChartboostSDK.CBLocation.Default);
		return has;
	}

	public bool HasVideo ()
	{
		bool has = ChartboostSDK.Chartboost.hasRewardedVideo (ChartboostSDK.CBLocation.Default);
		return has;
	}

	public void HideBanner ()
	{
		UnityEngine.Debug.Log ("CB HideBanner");
	}

	public int Id ()
	{
		return 4;
	}

	public void Init ()
	{
        UnityEngine.Debug.Log("Init-----");
		// Auto-caching has the SDK fetch a fresh ad after one is shown, so the Has checks can
		// become true again.
		ChartboostSDK.Chartboost.setAutoCacheAds(true);
		SetupDelegates ();
	}

	public void ShowBanner (GoogleMobileAds.Api.AdSize size, int position)
	{
		UnityEngine.Debug.Log ("CB ShowBanner");
	}

	public void ShowInterstitial (MadEventHandler handler)
	{
		UnityEngine.Debug.Log ("CB ShowInterstitial");
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
	}

	public void ShowVideo (MadEventHandler handler)
	{
		UnityEngine.Debug.Log ("CB ShowVideo");
		// Stored before the request so didCompleteRewardedVideo, which arrives later, reaches this
		// caller.
		madEventHandler = handler;
		ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
	}

	public bool HasInterstitialGift ()
	{
		return false;
	}

	public void ShowInterstitialGift (MadEventHandler handler)
	{
		
	}

	void SetupDelegates ()
	{
		// These are static SDK events; each += adds one subscription for this instance.
		ChartboostSDK.Chartboost.didInitialize += didInitialize;

		// ---- Interstitial ----
		
		ChartboostSDK.Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		ChartboostSDK.Chartboost.didDismissInterstitial += didDismissInterstitial;
		ChartboostSDK.Chartboost.didCloseInterstitial += didCloseInterstitial;
		ChartboostSDK.Chartboost.didClickInterstitial += didClickInterstitial;
		ChartboostSDK.Chartboost.didCacheInterstitial += didCacheInterstitial;
		// Both should-display callbacks return true, so the SDK is never told to hold an ad back.
		ChartboostSDK.Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		ChartboostSDK.Chartboost.didFailToRecordClick += didFailToRecordClick;
		
		ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		
		// Rewarded Video
		ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		
		
		// iOS-specific
		ChartboostSDK.Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
		ChartboostSDK.Chartboost.willDisplayVideo += willDisplayVideo;
	}

	void willDisplayVideo (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Debug.Log ("CB willDisplayVideo");
	}

	void didPauseClickForConfirmation ()
	{
		UnityEngine.Debug.Log ("CB didPauseClickForConfirmation");
	}

	void didDisplayRewardedVideo (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Debug.Log ("CB didDisplayRewardedVideo");
	}

	/// <summary>
	/// The reward amount in arg2 is not used; the stored handler is only told the ad was rewarded.
	/// </summary>
	void didCompleteRewardedVideo (ChartboostSDK.CBLocation arg1, int arg2)
	{
		UnityEngine.Debug.Log ("CB didCompleteRewardedVideo");
		// A completion with no stored handler is only logged.
		if (madEventHandler != null) {
			madEventHandler.OnAdRewarded ();
		}
	}

	bool shouldDisplayRewardedVideo (ChartboostSDK.CBLocation arg)
	{
		UnityEngine.Debug.Log ("CB shouldDisplayRewardedVideo");
		return true;
	}

	void didCacheRewardedVideo (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Debug.Log ("CB didCacheRewardedVideo");
	}

	void didClickRewardedVideo (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Debug.Log ("CB didClickRewardedVideo");
	}

	void didCloseRewardedVideo (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Debug.Log ("CB didCloseRewardedVideo");
	}

	void didDismissRewardedVideo (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Debug.Log ("CB didDismissRewardedVideo");
	}

	void didFailToLoadRewardedVideo (ChartboostSDK.CBLocation arg1, ChartboostSDK.CBImpressionError arg2)
	{
		UnityEngine.Debug.Log ("CB didFailToLoadRewardedVideo");
	}

	void didFailToRecordClick (ChartboostSDK.CBLocation arg1, ChartboostSDK.CBClickError arg2)
	{
		UnityEngine.Debug.Log ("CB didFailToRecordClick");
	}

	void didDisplayInterstitial (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Debug.Log ("CB didDisplayInterstitial");
	}

	bool shouldDisplayInterstitial (ChartboostSDK.CBLocation arg)
	{
		UnityEngine.Debug.Log ("CB shouldDisplayInterstitial");
		return true;
	}

	void didCacheInterstitial (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Debug.Log ("CB didCacheInterstitial");
	}

	void didClickInterstitial (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Debug.Log ("CB didClickInterstitial");
	}

	void didCloseInterstitial (ChartboostSDK.CBLocation obj)
	{
		UnityEngine.Debug.Log ("CB didCloseInterstitial");
	}

	void didDismissInterstitial (ChartboostSDK.CBLocation obj)
	{	
		UnityEngine.Debug.Log ("CB didDismissInterstitial");
	}

	void didInitialize (bool obj)
	{
		UnityEngine.Debug.Log ("CB didInitialize");
		//可以等初始化成功后调用一次缓存
		ChartboostSDK.Chartboost.cacheInterstitial (ChartboostSDK.CBLocation.Default);
		ChartboostSDK.Chartboost.cacheRewardedVideo (ChartboostSDK.CBLocation.Default);
	}

	void didFailToLoadInterstitial (ChartboostSDK.CBLocation arg1, ChartboostSDK.CBImpressionError arg2)
	{
		UnityEngine.Debug.Log ("CB didFailToLoadInterstitial");
	}
}
