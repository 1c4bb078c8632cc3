// Stand-in for the Chartboost ad SDK, an ad service that is not rebuilt: no ad is fetched or
// shown. Caching a location marks it cached and fires its cache event; showing a cached ad fires
// its events and uncaches it; showing one not cached fires its load failure.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {
	public class CBLocation {
		private string name;

		private CBLocation (string name) {
			this.name = name;
		}

		public static CBLocation Default { get { return new CBLocation("Default"); } }
		public static CBLocation Startup { get { return new CBLocation("Startup"); } }

		public static CBLocation locationFromName (string name) {
			return new CBLocation(name);
		}

		public override string ToString () {
			return name;
		}
	}

	public enum CBImpressionError {
		NoAdFound
	}

	public static class Chartboost {
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didCacheMoreApps;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didClickRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		/// <summary>
		/// The stand-in's own: the reward that a completed video carries, set by its caller.
		/// </summary>
		public static int rewardedVideoReward;
		private static HashSet<string> interstitials = new HashSet<string>();
		private static HashSet<string> rewardedVideos = new HashSet<string>();

		/// <summary>
		/// The stand-in's own: nothing cached, no listener, as at the start of the process.
		/// </summary>
		public static void reset () {
			didFailToLoadInterstitial = null; didCacheInterstitial = null; didCloseInterstitial = null;
			didClickInterstitial = null; didDisplayInterstitial = null; didCacheMoreApps = null;
			didCacheRewardedVideo = null; didFailToLoadRewardedVideo = null; didDismissRewardedVideo = null;
			didCloseRewardedVideo = null; didClickRewardedVideo = null; didCompleteRewardedVideo = null;
			rewardedVideoReward = 0;
			interstitials.Clear();
			rewardedVideos.Clear();
		}

		public static void cacheInterstitial (CBLocation location) {
			interstitials.Add(location.ToString());
			if (didCacheInterstitial != null) didCacheInterstitial(location);
		}

		public static bool hasInterstitial (CBLocation location) {
			return interstitials.Contains(location.ToString());
		}

		public static void showInterstitial (CBLocation location) {
			if (!interstitials.Remove(location.ToString())) {
				if (didFailToLoadInterstitial != null) didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
				return;
			}
			if (didDisplayInterstitial != null) didDisplayInterstitial(location);
			if (didCloseInterstitial != null) didCloseInterstitial(location);
		}

		public static void cacheRewardedVideo (CBLocation location) {
			rewardedVideos.Add(location.ToString());
			if (didCacheRewardedVideo != null) didCacheRewardedVideo(location);
		}

		public static void showRewardedVideo (CBLocation location) {
			if (!rewardedVideos.Remove(location.ToString())) {
				if (didFailToLoadRewardedVideo != null) didFailToLoadRewardedVideo(location, CBImpressionError.NoAdFound);
				return;
			}
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, rewardedVideoReward);
			if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
			if (didCloseRewardedVideo != null) didCloseRewardedVideo(location);
		}

		public static void cacheMoreApps (CBLocation location) {
			if (didCacheMoreApps != null) didCacheMoreApps(location);
		}

		public static void showMoreApps (CBLocation location) {
			Debug.Log("Chartboost - the more-apps page shows at " + location);
		}
	}
}
