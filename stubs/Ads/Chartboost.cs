// Stand-in for the Chartboost Unity SDK (ChartboostSDK) as PluginChartBoost uses it.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public enum CBImpressionError { NoAdFound = 1 }

	public enum CBClickError { }

	/// <summary>
	/// The SDK starts on its first use and reports didInitialize on the next frame; a cache request
	/// reports after about 2 s; with auto-caching a shown ad is replaced at once.
	/// </summary>
	public static class Chartboost
	{
		static bool started, autoCache, interstitialCached, videoCached;

		public static event Action<bool> didInitialize;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial;
		public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayRewardedVideo;
		public static event Action<CBLocation, CBClickError> didFailToRecordClick;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action didPauseClickForConfirmation;
		public static event Action<CBLocation> willDisplayVideo;

		static void Start()
		{
			if (started)
				return;
			started = true;
			// Initialization always succeeds in this stub, on the first call of any of these
			// methods; the real SDK starts from the app's ID and signature and reports whether it
			// worked.
			Engine.Post(() => { if (didInitialize != null) didInitialize(true); });
		}

		public static void setAutoCacheAds(bool autoCacheAds)
		{
			Start();
			autoCache = autoCacheAds;
		}

		public static bool hasInterstitial(CBLocation location) { Start(); return interstitialCached && !AdNetworks.FailAll; }

		public static bool hasRewardedVideo(CBLocation location) { Start(); return videoCached && !AdNetworks.FailAll; }

		public static void cacheInterstitial(CBLocation location)
		{
			AdNetworks.Fill(() =>
			{
				interstitialCached = !AdNetworks.FailAll;
				if (interstitialCached)
				{
					if (didCacheInterstitial != null) didCacheInterstitial(location);
				}
				else if (didFailToLoadInterstitial != null)
					didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
			});
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			AdNetworks.Fill(() =>
			{
				videoCached = !AdNetworks.FailAll;
				if (videoCached)
				{
					if (didCacheRewardedVideo != null) didCacheRewardedVideo(location);
				}
				else if (didFailToLoadRewardedVideo != null)
					didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
			});
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!hasInterstitial(location) || (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location)))
				return;
			interstitialCached = false;
			AdNetworks.Shows("Chartboost", "interstitial " + location);
			Engine.Post(() =>
			{
				if (didDismissInterstitial != null) didDismissInterstitial(location);
				if (didCloseInterstitial != null) didCloseInterstitial(location);
				if (autoCache) cacheInterstitial(location);
			});
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!hasRewardedVideo(location) || (shouldDisplayRewardedVideo != null && !shouldDisplayRewardedVideo(location)))
				return;
			videoCached = false;
			AdNetworks.Shows("Chartboost", "rewarded video " + location);
			Engine.Post(() =>
			{
				if (willDisplayVideo != null) willDisplayVideo(location);
				// The reward amount is always 1 here, while the real SDK passes the amount
				// configured for the app's rewarded video.
				if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 1);
				if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
				if (didCloseRewardedVideo != null) didCloseRewardedVideo(location);
				if (autoCache) cacheRewardedVideo(location);
			});
		}
	}
}
