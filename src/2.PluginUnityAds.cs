/*
 * Wraps Unity Ads behind the MadPlugin members. Init starts the SDK once. The "video" placement
 * serves the interstitial gift and "rewardedVideo" serves the rewarded video. Both kinds of show
 * report through HandleShowResult to the handler stored by the most recent show call. Plain
 * interstitials and banners only log.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PluginUnityAds : MadPlugin {
	
	public PluginUnityAds()
    {
    }

	private static string gameID = "YOUR_UNITY_ADS_GAME_ID";
	
	private bool isInitialized;	
	
	private MadEventHandler madEventHandler;

	public int Id()
	{
		return 2;
	}

	public void Init()
    {
		if (!isInitialized)
		{
			Debug.Log ("ADS Init");
			// The second argument turns test mode off.
			Advertisement.Initialize (gameID, false);
			isInitialized = true;
		}
    }


	public bool HasInterstitial()
	{
		Debug.Log ("ADS HasInterstitial");
		return false;
	}

	public void ShowInterstitial(MadEventHandler handler)
	{
		Debug.Log ("ADS ShowInterstitial");
	}

	public bool HasInterstitialGift()
	{
		return Advertisement.IsReady ("video");
	}

	public void ShowInterstitialGift(MadEventHandler handler)
	{
		// This field is shared with ShowVideo, so whichever show was called last receives the
		// result.
		this.madEventHandler = handler;
		ShowOptions option = new ShowOptions(){ resultCallback = HandleShowResult };
		Advertisement.Show ("video", option);
	}

    public void ShowBanner(GoogleMobileAds.Api.AdSize size, int position)
    {
		Debug.Log ("ADS ShowBanner");
    }

    public void HideBanner()
    {
		Debug.Log ("ADS HideBanner");
    }

	public bool HasVideo()
	{
		return Advertisement.IsReady("rewardedVideo");
	}

	public void ShowVideo(MadEventHandler handler)
	{
		Debug.Log ("ADS ShowVideo");
		this.madEventHandler = handler;
		ShowOptions option = new ShowOptions(){ resultCallback = HandleShowResult };
		Advertisement.Show ("rewardedVideo", option);
	}

	/// <summary>
	/// Only Finished grants the reward, calling OnAdRewarded before OnAdClosed. Skipped and Failed
	/// only close. This applies to the "video" gift as well, so a gift watched to the end also
	/// triggers OnAdRewarded.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		Debug.Log("ADS  HandleShowResult:" + result);
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("ADS  The ad was successfully shown.");
			if (this.madEventHandler != null) {
				this.madEventHandler.OnAdRewarded();
				this.madEventHandler.OnAdClosed();
			}
			break;
		case ShowResult.Skipped:
			Debug.Log("ADS  The ad was skipped before reaching the end.");
			if (this.madEventHandler != null) {
				this.madEventHandler.OnAdClosed();
			}
			break;
		case ShowResult.Failed:
			Debug.LogError("ADS The ad failed to be shown.");
			if (this.madEventHandler != null) {
				this.madEventHandler.OnAdClosed();
			}
			break;
		}
	}	

}
