/*
 * Drives the character selection menu. On start it finds scene objects by name, hides every
 * highlight, shows lock icons for characters the save marks as locked, and reselects the character
 * stored in the save. Button handlers all go through genericHandler. For a locked character it
 * sends the player to the buy scene. Otherwise it highlights the character, plays its sound, shows
 * the start button and writes the choice to both SaveDataManager and GlobalData.
 * GlobalData.currentCharacter mirrors the on-screen selection. This class calls saveData only in
 * onBackHandler.
 */
using UnityEngine;
using System;

public class TMenuCharacterSelect : MonoBehaviour {
	protected const bool UNLOCK_IN_ORDER = false;

	protected GameObject fly;
	protected GameObject dino;
	protected GameObject naga;
	protected GameObject hydra;
	protected GameObject bear;
	protected GameObject nagaLocked;
	protected GameObject flyLocked;
	protected GameObject hydraLocked;
	protected GameObject bearLocked;
	protected GameObject nagaLock;
	protected GameObject flyLock;
	protected GameObject hydraLock;
	protected GameObject bearLock;
	protected GameObject play;
	
	protected AudioSource dinoSelectSound;
	protected AudioSource flySelectSound;
	protected AudioSource nagaSelectSound;
	
	protected GlobalData data;
	protected SaveDataManager save;
	protected ECharacter characterOnSale;
	
	private void Start () {
		
		data = GlobalData.instance ();
		save = SaveDataManager.instance ();
		
		try {

		} catch (Exception e) {
			Debug.Log("Error showing cylefen apps");	
		}
		SoundManager.instance().setMusicTrack("Prefabs/Music/MenuTheme");
		
		fly = GameObject.Find ("Fly");
		dino = GameObject.Find ("Dino");
		naga = GameObject.Find ("Naga");
		hydra = GameObject.Find ("Hydra");
		bear = GameObject.Find ("Bear");
		nagaLocked = GameObject.Find ("NagaLocked");
		flyLocked = GameObject.Find ("FlyLocked");
		hydraLocked = GameObject.Find ("HydraLocked");
		bearLocked = GameObject.Find ("BearLocked");
		nagaLock = GameObject.Find ("NagaLock");
		flyLock = GameObject.Find ("FlyLock");
		hydraLock = GameObject.Find ("HydraLock");
		bearLock = GameObject.Find ("BearLock");
		play = GameObject.Find ("StartButton");
		
		dinoSelectSound = GameObject.Find ("DinoSelectSound").audio;
		flySelectSound = GameObject.Find ("FlySelectSound").audio;
		nagaSelectSound = GameObject.Find ("NagaSelectSound").audio;
		
		bearLocked.renderer.enabled = false;
		hydraLocked.renderer.enabled = false;
		hydra.renderer.enabled = false;
		bear.renderer.enabled = false;
		// Order matters here. clearSelected hides all lock icons and the start button, then
		// checkUnlocked shows the lock icons still needed, and only then is the saved character
		// highlighted.
		clearSelected();
		checkUnlocked ();
		setSelectedSavedCharacter ();
	}
	
	private void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			onBackHandler();
		}
	}
	
	private void FixedUpdate () {
	
	}
	
	/// <summary>
	/// Turns off every character highlight and shows the naga and fly lock icons when their save
	/// entry is not unlocked. It never turns those two icons off, so clearSelected must run first
	/// to remove stale ones. Bear and hydra always end with their Locked graphic visible.
	/// </summary>
	protected void checkUnlocked () {
		dino.renderer.enabled = false;
		naga.renderer.enabled = false;
		nagaLocked.renderer.enabled = false;
		fly.renderer.enabled = false;
		flyLocked.renderer.enabled = false;
		bear.renderer.enabled = false;
		bearLocked.renderer.enabled = true; // disabled for now
		hydra.renderer.enabled = false;
		hydraLocked.renderer.enabled = true; // disabled for now
		
		if (!save.naga.unlocked) {
			nagaLock.renderer.enabled = true;
		}
		if (!save.fly.unlocked) {
			flyLock.renderer.enabled = true;
		}
		if (save.bear.unlocked) {
			bearLock.renderer.enabled = false;
		}
		if (save.hydra.unlocked) {
			hydraLock.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Leaves nothing selected on screen: all highlights and lock icons are hidden and the start
	/// button is deactivated.
	/// </summary>
	protected void clearSelected () {
		fly.renderer.enabled = false;
		dino.renderer.enabled = false;
		naga.renderer.enabled = false;
		hydra.renderer.enabled = false;
		bear.renderer.enabled = false;
		flyLock.renderer.enabled = false;
		nagaLock.renderer.enabled = false;
		hydraLock.renderer.enabled = false;
		bearLock.renderer.enabled = false;
		play.active = false;
	}
	
	protected void setSelectedSavedCharacter () {
		// Resetting to NONE makes the comparison in genericHandler see a change. The saved
		// selection is then redrawn even if GlobalData still holds that character.
		data.currentCharacter = ECharacter.CHARACTER_NONE;
		// Passing true bypasses the unlocked checks, so the saved character is highlighted even if
		// its save entry says locked.
		switch (save.currentCharacter) {
			case ECharacter.CHARACTER_DINO:
				genericHandler(ECharacter.CHARACTER_DINO, true);
				break;
			case ECharacter.CHARACTER_NAGA:
				genericHandler(ECharacter.CHARACTER_NAGA, true);
				break;
			case ECharacter.CHARACTER_FLY:
				genericHandler(ECharacter.CHARACTER_FLY, true);
				break;
			case ECharacter.CHARACTER_BEAR:
				genericHandler(ECharacter.CHARACTER_BEAR, true);
				break;
			case ECharacter.CHARACTER_HYDRA:
				genericHandler(ECharacter.CHARACTER_HYDRA, true);
				break;
			default:
				// For NONE or any other value nothing is highlighted and the start button stays
				// hidden.
				data.currentCharacter = ECharacter.CHARACTER_NONE;
				break;
		}
	}
	
	public void onStartHandler () {
		Application.LoadLevel("upgradeMonsterMenu");
	}
	/// <summary>
	/// Saves after requesting the stage status scene; in this class this is the only call that
	/// persists save.currentCharacter.
	/// </summary>
	public void onBackHandler () {
		Application.LoadLevel("stageStatusMenu");
		save.saveData();
	}
	public void onUpgradeHandler () {
		Application.LoadLevel("upgradeMonsterMenu");
	}
	public void onFlyHandler () {
		this.genericHandler(ECharacter.CHARACTER_FLY);
	}
	public void onDinoHandler () {
		this.genericHandler(ECharacter.CHARACTER_DINO);
	}
	public void onNagaHandler () {
		this.genericHandler(ECharacter.CHARACTER_NAGA);
	}
	
	protected void genericHandler (ECharacter charType) {
		genericHandler(charType, false);
	}
	
	protected void genericHandler (ECharacter charType, bool skipShop) {
		// Without braces, this if governs the whole switch below, so skipShop true skips every
		// unlocked check. Example: tapping Naga while save.naga.unlocked is false opens the shop
		// for CHARACTER_NAGA and returns before any selection state changes.
		if (!skipShop)
			
		switch (charType) {
			case ECharacter.CHARACTER_DINO:
				if (!save.dino.unlocked) {
					openCharacterShop(charType);
					return;
				}
				break;
			case ECharacter.CHARACTER_NAGA:
				if (!save.naga.unlocked) {
					openCharacterShop(charType);
					return;	
				}
				break;
			case ECharacter.CHARACTER_FLY:
				if (!save.fly.unlocked) {
					openCharacterShop(charType);
					return;
				}
				break;
			case ECharacter.CHARACTER_BEAR:
				if (!save.bear.unlocked) {
					openCharacterShop(charType);
					return;
				}
				break;
			case ECharacter.CHARACTER_HYDRA:
				if (!save.hydra.unlocked) {
					openCharacterShop(charType);
					return;
				}
				break;
		}
		
		// A repeat tap on the character already selected does nothing, so its sound is not
		// replayed.
		if (data.currentCharacter != charType) {
			clearSelected ();
			checkUnlocked ();
			
			switch (charType) {
				case ECharacter.CHARACTER_DINO:
					dino.renderer.enabled = true;
					dinoSelectSound.Play ();
					break;
				case ECharacter.CHARACTER_NAGA:
					naga.renderer.enabled = true;
					nagaSelectSound.Play ();
					break;
				case ECharacter.CHARACTER_FLY:
					fly.renderer.enabled = true;
					flySelectSound.Play ();
					break;
				// Bear and hydra get a highlight but no select sound.
				case ECharacter.CHARACTER_BEAR:
					bear.renderer.enabled = true;
					break;
				case ECharacter.CHARACTER_HYDRA:
					hydra.renderer.enabled = true;
					break;
			}
			
			// The save copy is what gets persisted, and the data copy feeds the comparison above
			// on later taps.
			play.active = true;
			save.currentCharacter = charType;
			data.currentCharacter = charType;
		}
	}

	/// <summary>
	/// Stores in GlobalData which character the buy scene should offer, then switches scene without
	/// changing the current selection.
	/// </summary>
	public void openCharacterShop (ECharacter characterForBuy) {
		data.characterForBuy = characterForBuy;
		Application.LoadLevel("buyMonsterMenu");
	}
	
	
	/// <summary>
	/// Only logs, so bear and hydra cannot be picked through a button handler here.
	/// </summary>
	public void onBearHandler () {
		print("BEAR COOMING SOON");
	}
	
	public void onHydraHandler () {
		print("HYDRA COOMING SOON");
	}
}
