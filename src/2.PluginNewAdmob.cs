/*
 * Wraps the Google Mobile Ads API behind the MadPlugin members, handling interstitials, one
 * rewarded video and a top banner. Init must run first. It starts the SDK with the app id, creates
 * and loads one interstitial per unit id, and hooks up and loads the shared rewarded video
 * instance. A failed load only sets a flag, and the next HasInterstitial or HasVideo call sees it
 * and retries, so polling those methods drives the retries. Rewarded video callbacks go to the
 * handler passed to the most recent ShowVideo.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class PluginNewAdmob : MadPlugin {
	private bool isInitialized;
	private BannerView bannerView;
	/// <summary>
	/// Holds one ad per ID_Inters entry at the same index, and RequestIntertitial rebuilds the
	/// whole array.
	/// </summary>
	private InterstitialAd[] intersAd;
	private RewardBasedVideoAd rewardBasedVideo;
	private MadEventHandler madEventHandler;
	/// <summary>
	/// This single flag is set by a failure from any interstitial and cleared whenever any load
	/// starts, so it is shared by all entries and not kept per ad.
	/// </summary>
	private bool isFailedLoadInterstitialAd;
	private bool isFailedLoadRewardVideoAd;

	private string appId = null;
	private string ID_Banner = null;
	private string ID_Video = null;
	private string[] ID_Inters = null;

    public PluginNewAdmob()
    {
		appId = "YOUR_ADMOB_APP_ID";
		ID_Banner = "YOUR_ADMOB_BANNER_UNIT_ID";
		ID_Video = "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";
		ID_Inters = new string[]
		{
			"YOUR_ADMOB_INTERSTITIAL_UNIT_ID",
		};
    }

	public int Id()
	{
		return 1;
	}

	public void Init()
    {
		// The guard stops a second Init from subscribing the handlers to the shared video instance
		// again, which would fire each callback twice.
		if (!isInitialized)
		{
			InitIntersAd();
			RequestVideo();
			isInitialized = true;
		}
    }

	public void InitIntersAd()
	{
		MobileAds.Initialize(appId);
		
		RequestIntertitial();
	}

	public bool HasInterstitialGift()
	{
		return false;
		/* Plugin khong co inters gift */
	}

	public void ShowInterstitialGift(MadEventHandler handler)
	{
		/* Plugin khong co inters gift */
	}

	void RequestIntertitial()
    {
		// Each call replaces the previous array with new ad objects, one per unit id.
		intersAd = new InterstitialAd[ID_Inters.Length];
		for (int i = 0; i < ID_Inters.Length; ++i)
		{
			InterstitialAd interstitial = new InterstitialAd(ID_Inters[i]);
			interstitial.OnAdLoaded   += HandleOnAdLoaded;
			interstitial.OnAdFailedToLoad   += HandleOnAdFailedToLoad;
			interstitial.OnAdOpening += HandleOnAdOpened;
			interstitial.OnAdClosed += HandleOnAdClosed;

			LoadIntertitial(interstitial);
			// LoadAd has only been started here, and the outcome arrives later through the
			// subscribed callbacks.
			intersAd[i] = interstitial;
		}
    }

	public bool HasInterstitial()
	{
	    // Because LoadIntertitial clears the shared flag, only the first unloaded ad reached in a
	    // call is retried. For example, if two ads both failed, the first is reloaded, the flag
	    // drops to false and the second waits for a later call.
	    foreach (InterstitialAd interstitial in intersAd) 
		{
            if (interstitial.IsLoaded())
			{
				return true;
			}

			if (isFailedLoadInterstitialAd)
			{
        		// try to load new one
				LoadIntertitial(interstitial);
			}
		}
		return false;
	}

	public void ShowInterstitial(MadEventHandler handler)
	{
	    foreach (InterstitialAd interstitial in intersAd) 
        {
            // The first loaded ad is shown. If none is loaded nothing happens, and the handler is
            // not stored.
            if (interstitial.IsLoaded())
			{
				interstitial.Show();
				return;
			}
        }
	}

    private void LoadIntertitial(InterstitialAd interstitial)
    {
		Debug.Log ("ADMOB LoadIntertitial");
		// The flag is cleared before the request so that a failure of this request can set it
		// again.
		isFailedLoadInterstitialAd = false;
        interstitial.LoadAd(CreateAdRequest());
    }

    #region Interstitial callback handlers

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
		Debug.Log("ADMOB HandleAdLoaded event received:" + sender);
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		isFailedLoadInterstitialAd = true;
		Debug.Log ("ADMOB  HandleFailedToReceiveAd event received with message: "
				+ args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
		Debug.Log ("ADMOB  HandleAdOpened event received");
    }

    /// <summary>
    /// An interstitial shows only once, so the closed one is destroyed and a new one requested,
    /// which the next HasInterstitial finds ready.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
		Debug.Log ("ADMOB  HandleAdClosed event received");
		((InterstitialAd)sender).Destroy();
		RequestIntertitial();
    }

    public void HandleOnAdLeftApplication(object sender, EventArgs args)
    {
		Debug.Log ("==============  HandleAdLeftApplication event received");
    }

    #endregion

	private void RequestVideo()
	{
		// This is the library's single shared rewarded video object, so the handlers are attached
		// to it once through Init.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		LoadBasedVideo();
	}

	public void LoadBasedVideo()
	{
		isFailedLoadRewardVideoAd = false;
		// For rewarded video the unit id is passed with each load, not when the object is created.
		rewardBasedVideo.LoadAd(CreateAdRequest(), ID_Video);
	}

	public bool HasVideo()
	{
		// Follows the same retry-on-poll pattern as HasInterstitial.
		if (rewardBasedVideo.IsLoaded()) {
			return true;			
		} else if (isFailedLoadRewardVideoAd)
		{
			// try to load new one
			LoadBasedVideo();
		}
		return false;
	}

	public void ShowVideo(MadEventHandler handler)
	{
		// The handler is stored before Show so the rewarded and closed callbacks can reach it.
		// Each call replaces it, and it is not cleared after closing.
		this.madEventHandler = handler;
		rewardBasedVideo.Show();
	}

	#region based video call back

	private void HandleRewardBasedVideoLeftApplication(object sender, EventArgs e) {
		Debug.Log("ADMOB  HandleRewardBasedVideoLeftApplication");
	}

	private void HandleRewardBasedVideoClosed(object sender, EventArgs e) {
		Debug.Log("ADMOB  HandleRewardBasedVideoClosed");
		if (madEventHandler != null)
		{
			madEventHandler.OnAdClosed();
		}
		// Reloading after close lets a later HasVideo find a ready video.
		LoadBasedVideo();
	}

	private void HandleRewardBasedVideoRewarded(object sender, Reward e) {
		Debug.Log("ADMOB  HandleRewardBasedVideoRewarded");
		if (madEventHandler != null)
		{
			madEventHandler.OnAdRewarded();
		}
	}

	private void HandleRewardBasedVideoStarted(object sender, EventArgs e) {
		Debug.Log("ADMOB  HandleRewardBasedVideoStarted");
	}

	private void HandleRewardBasedVideoOpened(object sender, EventArgs e) {
		Debug.Log("ADMOB  HandleRewardBasedVideoOpened");
	}

	private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e) {
		Debug.Log("ADMOB  HandleRewardBasedVideoFailedToLoad " + e.Message);
		isFailedLoadRewardVideoAd = true;
	}

	private void HandleRewardBasedVideoLoaded(object sender, EventArgs e) {
		Debug.Log("ADMOB  HandleRewardBasedVideoLoaded");
	}

	#endregion

	private void RequestBanner()
	{
		bannerView = new BannerView(ID_Banner, AdSize.SmartBanner, AdPosition.Top);
	}

	/**
	@position  	Position.TopLeft, Position.Top, Position.TopRight,
 				 Position.BottomLeft, Position.Bottom, Position.BottomRight,
 				Position.Center
	 */
    public void ShowBanner(AdSize size, int position)
    {
		// The first call creates the banner view and later calls reuse it, so each call only
		// requests a fresh ad.
		if (bannerView == null)
		{
			RequestBanner();
		}
		bannerView.LoadAd(CreateAdRequest());
    }

    public void HideBanner()
    {
    }

    private AdRequest CreateAdRequest()
    {
        // Every ad request is built with no extra options.
        return new AdRequest.Builder().Build();
    }

}
