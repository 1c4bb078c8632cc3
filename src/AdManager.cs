/*
 * Wraps the Chartboost SDK in one persistent component that caches and shows interstitials, a
 * more-apps page and rewarded videos. InitializeAdManager subscribes to the SDK events and
 * requests caches. Each cached interstitial raises a static counter, and ShowStartUpAds polls that
 * counter until it reaches two before showing the startup ad. ShowAds maps a location name to a
 * CBLocation and falls back to Default when nothing is cached there. Rewarded video events are
 * logged and then passed on to the public Action fields, so callers hear of them without touching
 * Chartboost.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ChartboostSDK;


public class AdManager : MonoBehaviour {
	private static AdManager _instance;
	
	/// <summary>
	/// Static, so it must be set before InitializeAdManager for the cache requests to be skipped;
	/// ShowStartUpAds and resume ads also check it.
	/// </summary>
	public static bool AdsDisabled;
	
	public bool showAdsOnApplicationResume;
	public bool doesHaveRewardedVideo;
	
	public string appLovinSdkKey;
	public string appLovinVerboseLogging;
	
	/// <summary>
	/// Counts every interstitial cache event for any location, not only Startup, and is reset to
	/// zero by InitializeAdManager.
	/// </summary>
	private static int cachedStartUpInterstitialCount;
	
	public static string LOCATION_STARTUP = "startUp";
	public static string LOCATION_DEFAULT = "default";
	public static string LOCATION_ITEM_STORE = "itemStore";
	public static string LOCATION_SELF_PROMO = "selfPromo";
	
	private bool cbVisible = false;
	private bool appLovinVisible = false;
	private bool isBannerAlreadyLoaded = false;
	
	/// <summary>
	/// Set by callers; only the reward amount is passed on, and the location is dropped.
	/// </summary>
	public System.Action<int> _didCompleteRewardedVideo;
	public System.Action _didFailToLoadRewardedVideo;
	public System.Action _didDismissRewardedVideo;
	public System.Action _didCloseRewardedVideo;
	
	/// <summary>
	/// The null check lets the event fire with no subscriber without throwing.
	/// </summary>
	private void DidCompleteRewardedVideo (CBLocation location, int reward) {
		if (_didCompleteRewardedVideo != null) {
			_didCompleteRewardedVideo (reward);
		}
	}
	
	private void DidFailToLoadRewardedVideo (CBLocation location, CBImpressionError error) {
		if (_didFailToLoadRewardedVideo != null) {
			_didFailToLoadRewardedVideo ();
		}
	}
	
	private void DidDismissRewardedVideo (CBLocation location) {
		if (_didDismissRewardedVideo != null) {
			_didDismissRewardedVideo ();
		}
	}
	
	private void DidCloseRewardedVideo (CBLocation location) {
		if (_didCloseRewardedVideo != null) {
			_didCloseRewardedVideo ();
		}
	}


	/// <summary>
	/// Returns the known component, or else one found in the scene, or as a last resort a newly
	/// created persistent AdManager object.
	/// </summary>
	public static AdManager instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<AdManager>();
				
				if (_instance == null)
				{
					GameObject container = new GameObject("AdManager");
					DontDestroyOnLoad(container);
					_instance = container.AddComponent<AdManager>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// The first instance to wake becomes the singleton and survives scene loads; any later copy
	/// destroys its whole GameObject, so nothing else should sit on it.
	/// </summary>
	void Awake() {
		if (_instance==null) {
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else if (this!=_instance) {
			Destroy (this.gameObject);
		}
	}

	public void InitializeAdManager()
	{
		Debug.Log("AdManager - InitializeAdManager()" + (AdsDisabled ? " - DISABLED" : string.Empty));		

		// Resetting here means caches from an earlier call no longer count toward the startup
		// wait. The handlers below are added with +=, so a second call would register each one
		// again.
		cachedStartUpInterstitialCount = 0;
			
		// Listen to all impression-related events
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didCacheMoreApps += didCacheMoreApps;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		
		if (!AdsDisabled)
		{
			Chartboost.cacheMoreApps(CBLocation.Default);
            Chartboost.cacheRewardedVideo(CBLocation.Default);
        }
		
		if (!AdsDisabled)
		{
			// The two interstitials this class shows by itself, counted for the startup wait.
			Chartboost.cacheInterstitial(CBLocation.Startup);
			Chartboost.cacheInterstitial(CBLocation.Default);
		}
	}
	
	/// <summary>
	/// Reads the flags on the singleton rather than on this component; true while an interstitial
	/// shown through Chartboost is open.
	/// </summary>
	private bool adsVisible {
		get {
			return instance.cbVisible || instance.appLovinVisible;
			}
		}
		
	public void ShowStartUpAds()
	{
		if (AdsDisabled)
		{
			return;
		}
		
		StartCoroutine(showStartupInterstitials());
	}
	
	/// <summary>
	/// Checks readiness every 0.2 seconds by starting a fresh copy of itself; there is no retry
	/// limit, so it keeps waiting until two caches are counted.
	/// </summary>
	private IEnumerator showStartupInterstitials()
	{
		if (adNetworksReady()) 
		{
			Debug.Log("AdManager - showStartupInterstitials() - Launching ...");
			ShowAds(AdManager.LOCATION_STARTUP);
		}
		else 
		{
			Debug.Log("AdManager - showStartupInterstitials() - not ready...");
			yield return new WaitForSeconds(0.2f);
			StartCoroutine(showStartupInterstitials());
		}
	}
	
	private bool adNetworksReady()
	{
		Debug.Log("AdManager - cachedStartUpInterstitialCount=" + AdManager.cachedStartUpInterstitialCount);
		// Ready once two interstitial caches have been counted; a later cache keeps it ready.
		return AdManager.cachedStartUpInterstitialCount >= 2;
	}
		
	/// <summary>
	/// Runs with paused false when the app returns to the foreground, and then shows an ad for
	/// LOCATION_DEFAULT if resume ads are enabled.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		if (!paused && !AdManager.AdsDisabled && showAdsOnApplicationResume)
		{
			ShowAds(AdManager.LOCATION_DEFAULT);
		}
	}

	void Update() {
	}
	
	public void ShowBanner()
	{
	}
	
	public void HideBanner()
	{
	}

	// default not specified
	public void ShowVideo()
	{
		// Shows a rewarded video at the Default location without checking AdsDisabled or
		// doesHaveRewardedVideo.
		CBLocation location = CBLocation.Default;
		Chartboost.showRewardedVideo(location);
	}
	
	public void ShowAds()
	{
		// Goes through the singleton with an empty location, which ShowAds treats as Default.
		instance.ShowAds(string.Empty);
	}
		
	public void ShowAds(string location)
	{
		Debug.Log("AdManager - showing ads");
	
		// default if no ad provided for any other location
		
		CBLocation cbLocation = CBLocation.Default;
		
		// Example: ShowAds("itemStore") with no cached itemStore ad shows Default instead,
		// requests a new Default cache and clears location. LOCATION_STARTUP maps straight to
		// CBLocation.Startup rather than being looked up by name.
		if (location != string.Empty)
		{
			 cbLocation = location == AdManager.LOCATION_STARTUP ? CBLocation.Startup : CBLocation.locationFromName(location);
		
			if (!Chartboost.hasInterstitial(cbLocation))
			{
				Debug.Log(string.Format("AdManager - no ad for location {0} - using Default instead...", location));
				
				cbLocation = CBLocation.Default;
				// Refills Default; when this cache arrives, it also adds to
				// cachedStartUpInterstitialCount.
				Chartboost.cacheInterstitial(cbLocation);
				location = string.Empty;
			}
		}
		
		Chartboost.showInterstitial(cbLocation);
		
		if (location != LOCATION_SELF_PROMO)
		{
		}
	}
		
	public void ShowMoreApps()
	{
		Chartboost.showMoreApps(CBLocation.Default);
	}
		
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
	    Debug.Log(string.Format("Chartboost - didFailToLoadInterstitial: {0} at location {1}", error, location));
	}
	
	/// <summary>
	/// Any location counts, so Default and Startup caches, including later refills, all count
	/// toward the startup wait.
	/// </summary>
	void didCacheInterstitial(CBLocation location) {
		cachedStartUpInterstitialCount++;
	    Debug.Log("Chartboost - didCacheInterstitial: " + location);
	}

	void didDisplayInterstitial(CBLocation location) {
	    Debug.Log("Chartboost - didDisplayInterstitial: " + location);
		// Set on the singleton so adsVisible sees it; didCloseInterstitial clears it.
		instance.cbVisible = true;
	}
	
	void didCloseInterstitial(CBLocation location) {
		instance.cbVisible = false;
	    Debug.Log("Chartboost - didCloseInterstitial: " + location);
	}

	void didClickInterstitial(CBLocation location) {
		Debug.Log("Chartboost - didClickInterstitial: " + location);
	}

	void didCacheMoreApps(CBLocation location) {
		Debug.Log("Chartboost - didCacheMoreApps: " + location);
	}
	
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
	    Debug.Log(string.Format("Chartboost - didFailToLoadRewardedVideo: {0} at location {1}", error, location));
		// Forwards to the wrapper, which invokes _didFailToLoadRewardedVideo if it is set.
		DidFailToLoadRewardedVideo (location, error);
	}
	
	void didDismissRewardedVideo(CBLocation location) {
		Debug.Log("Chartboost - didDismissRewardedVideo: " + location);
		DidDismissRewardedVideo (location);
	}
	
	void didCloseRewardedVideo(CBLocation location) {
		Debug.Log("Chartboost - didCloseRewardedVideo: " + location);
		DidCloseRewardedVideo (location);
	}
	
	void didClickRewardedVideo(CBLocation location) {
		Debug.Log("Chartboost - didClickRewardedVideo: " + location);
	}
	
	void didCompleteRewardedVideo(CBLocation location, int reward) {
		Debug.Log("Chartboost - didCompleteRewardedVideo: with amount" + reward);
		DidCompleteRewardedVideo (location, reward);
	}
	
	void didCacheRewardedVideo(CBLocation location) {
		Debug.Log("Chartboost - didCacheRewardedVideo: " + location);
		// This class only ever sets the flag to true; nothing here clears it after a video plays.
		instance.doesHaveRewardedVideo = true;
	}
}
