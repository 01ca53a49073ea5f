// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements) as PluginUnityAds uses it.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool ready;

		/// <summary>The placements fill after about 2 s; after a show the next ad is cached at once.</summary>
		public static void Initialize(string gameId, bool testMode)
		{
			AdNetworks.Fill(() => ready = true);
		}

		public static bool IsReady() { return ready && !AdNetworks.FailAll; }

		public static bool IsReady(string placementId) { return IsReady(); }

		public static void Show(string placementId, ShowOptions options)
		{
			bool shown = IsReady();
			if (shown)
				AdNetworks.Shows("Unity Ads", placementId);
			Engine.Post(() =>
			{
				if (options != null && options.resultCallback != null)
					options.resultCallback(shown ? ShowResult.Finished : ShowResult.Failed);
			});
		}
	}
}
