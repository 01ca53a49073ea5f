/*
 * Defines an ad provider contract: setup, banners, availability checks, and showing interstitials
 * or videos, with results reported through MadEventHandler callbacks.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public interface MadEventHandler
{
	// Ad callbacks
	void OnAdClosed();
	void OnAdRewarded();
}

public interface MadPlugin
{
	int Id();
	void Init();
	void ShowBanner(AdSize size, int position);
	void HideBanner();
	bool HasInterstitial();
	void ShowInterstitial(MadEventHandler handler);
	bool HasInterstitialGift();
	void ShowInterstitialGift(MadEventHandler handler);
	bool HasVideo();
	void ShowVideo(MadEventHandler handler);
}
