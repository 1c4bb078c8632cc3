/*
 * Drives AdManager through the host and checks its results only by counting lines in Engine.log,
 * so each expectation here is about log text. Every test starts from GameTest's reset, with ads
 * enabled and the static startup interstitial count set back to zero.
 */
using UnityEngine;
using Xunit;

public class AdTests : GameTest {
	[Fact]
	public void theStartupInterstitialShowsAfterInitialize () {
		run("AdManager", "InitializeAdManager", "ShowStartUpAds");
		Assert.Equal(1, count("didDisplayInterstitial: Startup"));
	}

	[Fact]
	public void startupAdsWaitForInitializeAndStillShowAfterAFallback () {
		// Asking for startup ads before InitializeAdManager is expected to log "not ready" and
		// show nothing; the startup ad must still appear once initialization runs.
		run("AdManager", "ShowStartUpAds", "frame");
		Assert.True(logged("not ready"));
		Assert.False(logged("didDisplayInterstitial"));
		act("InitializeAdManager");
		Assert.Equal(1, count("didDisplayInterstitial: Startup"));
		// Within one test the startup ad is expected to show once in all, so this second run adds
		// no startup display.
		run("AdManager", "InitializeAdManager", "ShowAds:itemStore", "ShowStartUpAds");
		Assert.Equal(1, count("didDisplayInterstitial: Startup"));
	}

	[Fact]
	public void anAdShowsAtItsLocationOrFallsBackToDefault () {
		run("AdManager", "InitializeAdManager", "ShowAds");
		Assert.Equal(1, count("didDisplayInterstitial: Default"));
		// itemStore has no ad of its own, so the default one is cached and shown again, giving two
		// of each.
		act("ShowAds:itemStore");
		Assert.True(logged("no ad for location itemStore - using Default instead"));
		Assert.Equal(2, count("didCacheInterstitial: Default"));
		Assert.Equal(2, count("didDisplayInterstitial: Default"));
	}

	[Fact]
	public void theRewardedVideoReachesTheHooks () {
		run("AdManager", "InitializeAdManager", "ShowVideo");
		Assert.Contains("hook _didCompleteRewardedVideo: reward 10", Engine.log);
		Assert.Contains("hook _didDismissRewardedVideo", Engine.log);
		Assert.Contains("hook _didCloseRewardedVideo", Engine.log);
		Assert.DoesNotContain("hook _didFailToLoadRewardedVideo", Engine.log);
		// A second ShowVideo is expected to fail to load and reach the failure hook.
		act("ShowVideo");
		Assert.Contains("hook _didFailToLoadRewardedVideo", Engine.log);
	}

	[Fact]
	public void resumingShowsAnAdAndTheDuplicateIsDestroyed () {
		run("AdManager", "InitializeAdManager", "OnApplicationPause:true");
		Assert.False(logged("didDisplayInterstitial"));
		act("OnApplicationPause:false");
		Assert.True(logged("didDisplayInterstitial: Default"));
		// Only one GameObject holding an AdManager may remain, and it must be the one
		// AdManager.instance refers to.
		GameObject[] managers = Engine.objects.FindAll(o => o.GetComponent<AdManager>() != null).ToArray();
		Assert.Single(managers);
		Assert.Same(AdManager.instance, managers[0].GetComponent<AdManager>());
	}

	[Fact]
	public void disabledAdsCacheAndShowNothing () {
		AdManager.AdsDisabled = true;
		run("AdManager", "InitializeAdManager", "ShowStartUpAds", "OnApplicationPause:false", "frame");
		Assert.False(logged("Chartboost - didCache"));
		Assert.False(logged("didDisplayInterstitial"));
	}
}
