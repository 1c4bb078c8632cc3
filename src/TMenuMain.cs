/*
 * Runs the main menu. On start it fetches the save and global data singletons, sets the menu music
 * and activates the exit button; Escape or the exit handler quits the application. The other
 * handlers switch to the mode select, options and credits scenes or ask AdManager to show more
 * apps. onBannerPoints credits reward points to the saved DNA total, and setText writes to an info
 * label it looks up on first use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TMenuMain : MonoBehaviour {
	private SaveDataManager save;
	protected GlobalData data;
	protected GameObject exitButton;
	
	private DGPlugin meldazoAPIplugin;
	private bool autoRefresh = false;
	private bool openingFullScreenAd = false;
	
	private tk2dTextMesh info;
	
	
	private void Awake () {	
	}
	
	private void Start () {
		save = SaveDataManager.instance ();
		data = GlobalData.instance ();
		SoundManager.instance().setMusicTrack("Prefabs/Music/MenuTheme");
		
		exitButton = GameObject.Find ("ExitButton");
		
		Debug.Log("NormalBuild");
		try {

		} catch (Exception e) {
			Debug.Log ("Error with loading banner on tapjoy api: "+e.Message);	
		}
		
		exitButton.active = true;
		
	}
	
	public void onTapjoyInitializationFinished (bool success , string reason)
	{
		if (success) {
			Debug.Log ("Tapjoy initialized");	
		} else {
			Debug.Log("Tapjoy failed to initialize: " +reason);	
		}
	}
	
	private void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			this.onExitHandler ();		
		}
	}
	
	private void onStartHandler () {
		Application.LoadLevel ("selectModeMenu");
	}
	
	/// <summary>
	/// Only a successful callback with positive points changes state. For example, points 50 adds
	/// 50 to save.dna, saves at once and records BTN_BANNER_DNA with points "50". Success with zero
	/// points only logs.
	/// </summary>
	private void onBannerPoints(bool success, int points, string reason) {
		print("banner finished: " + success +" p: "+points + " reason: "+reason);
		
		if (success) {
			// Display earned points
			if (points > 0) {
				print("Banner finished: " + points);
				save.dna += points;
				save.saveData();
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters.Add("points", ""+points);
				TFlurryManager.recordEvent("BTN_BANNER_DNA", parameters);
			}
		} else {
			print("Banner error: " +reason);
		}
	}
	
	private void onOptionsHandler () {
		Application.LoadLevel ("optionsMenu");
	}
	private void onCreditsHandler () {
		Application.LoadLevel ("CreditsScene");
	}
	private void onMoreGamesHandler () {
		
		AdManager.instance.ShowMoreApps();
	}
	private void onExitHandler () {
		Debug.Log ("EXIT");
		Application.Quit ();
	}
	
	public void setText (string text) {
		// The label is looked up and made visible only on the first call, and later calls reuse
		// the cached reference.
		if (info == null) {
			info = GameObject.Find ("InfoOption").GetComponent<tk2dTextMesh>();
			info.renderer.enabled = true;
		}
		info.text = text;
		// Commit applies the new text to the text mesh.
		info.Commit();
	}
}
