// Stand-in for the Google Mobile Ads (AdMob) Unity SDK: banner, interstitial and rewarded video as PluginNewAdmob uses them.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		/// <summary>
		/// Does nothing in this stub, while the real SDK initializes the Mobile Ads SDK here.
		/// </summary>
		public static void Initialize(string appId) { }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	/// <summary>
	/// Carries no Type or Amount, unlike the real SDK's Reward.
	/// </summary>
	public class Reward : EventArgs
	{
	}

	public class BannerView
	{
		readonly string adUnitId;

		/// <summary>
		/// The size and position are ignored here, while the real SDK places and sizes the banner
		/// by them.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			AdNetworks.Fill(() => { if (!AdNetworks.FailAll) AdNetworks.Shows("AdMob", "banner " + adUnitId); });
		}
	}

	/// <summary>A full-screen ad: loads after about 2 s, shows once per load.</summary>
	public abstract class FullScreenAd
	{
		protected string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		protected void Load()
		{
			AdNetworks.Fill(() =>
			{
				loaded = !AdNetworks.FailAll;
				if (loaded)
				{
					if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
				}
				else if (OnAdFailedToLoad != null)
					OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}

		public bool IsLoaded() { return loaded && !AdNetworks.FailAll; }

		public void Destroy() { loaded = false; }

		public void Show()
		{
			if (!IsLoaded())
				return;
			loaded = false;
			AdNetworks.Shows("AdMob", What() + " " + adUnitId);
			Engine.Post(() =>
			{
				if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
				Shown();
				if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
			});
		}

		protected abstract string What();
		protected virtual void Shown() { }
	}

	public class InterstitialAd : FullScreenAd
	{
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { Load(); }
		protected override string What() { return "interstitial"; }
	}

	public class RewardBasedVideoAd : FullScreenAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted, OnAdLeavingApplication;
		public event EventHandler<Reward> OnAdRewarded;

		RewardBasedVideoAd() { }

		public void LoadAd(AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
			Load();
		}

		protected override string What() { return "rewarded video"; }

		protected override void Shown()
		{
			if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
		}
	}
}
