using ChartboostSDK;
using UnityEngine;

/// <summary>
/// What each script's scene would hold, built as blank placeholders: the main camera, the objects
/// that the script finds by name with the components it reads, the prefabs it loads, and the script.
/// </summary>
public static class Scenes {
	public static MonoBehaviour build (string script) {
		switch (script) {
			case "TMenuMain": return mainMenu();
			case "TMenuOptions": return options();
			case "TMenuCharacterSelect": return characterSelect();
			case "TShopScreen": return shop();
			case "TProgressBar": return progressBar();
			case "TSuperMetter": return superMetter();
			case "TSurvivalMode": return survival();
			case "AdManager": return ads();
			case "GuiHelper": return guiHelper();
			default: return null;
		}
	}

	private static MonoBehaviour mainMenu () {
		camera(0f);
		music("MenuTheme");
		make("ExitButton", null);
		shown("InfoOption", null).AddComponent<tk2dTextMesh>().renderer.enabled = false;
		return part<TMenuMain>("MainMenu", null);
	}

	private static MonoBehaviour options () {
		camera(0f);
		clips("SoundButtonGraphic", null, "soundon", "soundoff");
		clips("GraphicsButtonGraphic", null, QualitySettings.names);
		return part<TMenuOptions>("OptionsMenu", null);
	}

	private static MonoBehaviour characterSelect () {
		camera(0f);
		music("MenuTheme");
		foreach (string name in new string[] { "Fly", "Dino", "Naga", "Hydra", "Bear", "NagaLocked", "FlyLocked", "HydraLocked", "BearLocked", "NagaLock", "FlyLock", "HydraLock", "BearLock" }) {
			shown(name, null);
		}
		make("StartButton", null);
		part<AudioSource>("DinoSelectSound", null);
		part<AudioSource>("FlySelectSound", null);
		part<AudioSource>("NagaSelectSound", null);
		return part<TMenuCharacterSelect>("CharacterSelect", null);
	}

	/// <summary>
	/// The shop plays its caller's part too: the store's prices entered, the callback set, the shop
	/// focused and its payment initialized.
	/// </summary>
	private static MonoBehaviour shop () {
		string[] prices = { "$0.99", "$3.99", "$7.99", "$14.99" };
		camera(0f);
		GameObject message = make("MessageScreenShopScreen", null);
		part<tk2dTextMesh>("MessageText", message);
		message.AddComponent<TMessageScreen>();
		Resources.register("Prefabs/Interface/MessageScreenShopScreen", message);
		GameObject caller = make("ShopCaller", null);
		caller.AddComponent<ShopCaller>();
		GameObject screen = make("ShopScreen", null);
		screen.transform.localPosition = new Vector3(40f, 0f, 0f);
		make("ProcessingOverlay", screen);
		for (int i = 1; i <= 4; i++) {
			part<tk2dSprite>("Icon" + i, screen);
			part<tk2dTextMesh>("Icon" + i + "Text", screen);
			part<tk2dTextMesh>("Icon" + i + "PriceText", screen);
			StoreManager.instance.setPrice("dnatier" + i, prices[i - 1]);
		}
		shown("InfoText", screen).AddComponent<tk2dTextMesh>();
		part<tk2dButton>("BackButton", screen);
		TShopScreen shopScreen = screen.AddComponent<TShopScreen>();
		shopScreen.setCallBack(caller, "onShopClosed");
		shopScreen.focusShopScreen();
		shopScreen.initPayment();
		return shopScreen;
	}

	/// <summary>
	/// The current character is handed on from the save, as the game's select screen does.
	/// </summary>
	private static MonoBehaviour progressBar () {
		camera(0f);
		GlobalData.instance().currentCharacter = SaveDataManager.instance().currentCharacter;
		GameObject holder = make("LevelProgress", null);
		clips("HeadIcon", holder, "dino", "naga", "fly");
		tk2dSprite bar = part<tk2dSprite>("ProgressBar", holder);
		bar.size = new Vector3(100f, 8f, 0f);
		bar.transform.localScale = new Vector3(2f, 1f, 1f);
		bar.transform.localPosition = new Vector3(-100f, 0f, 0f);
		return holder.AddComponent<TProgressBar>();
	}

	private static MonoBehaviour superMetter () {
		camera(0f);
		part<tk2dSprite>("SuperMetterFrame", null);
		part<tk2dSprite>("SuperMetterLight", null);
		shown("SuperGlow", null).AddComponent<tk2dSprite>();
		GameObject meter = make("SuperMetter", null);
		meter.AddComponent<tk2dSprite>().color = Color.green;
		return meter.AddComponent<TSuperMetter>();
	}

	private static MonoBehaviour survival () {
		camera(0f);
		music("PlayTheme");
		make("AnimationCamera", make("CameraHolder", null)).active = false;
		make("PauseScreen", null);
		GameObject layers = make("Layers", null);
		for (int i = 1; i <= 3; i++) {
			part<TSectionManager>("Section" + i, layers);
		}
		GameObject.Find("Section3").active = false;
		return part<TSurvivalMode>("SurvivalMode", null);
	}

	/// <summary>
	/// The manager of the game's first scene, with the resume ad set as its inspector would, the
	/// caller's hooks attached and the video's reward set in the ad stand-in; then the first scene
	/// entered again brings a second manager, which destroys itself.
	/// </summary>
	private static MonoBehaviour ads () {
		camera(0f);
		Chartboost.rewardedVideoReward = 10;
		AdManager manager = part<AdManager>("AdManager", null);
		manager.showAdsOnApplicationResume = true;
		manager._didCompleteRewardedVideo = delegate (int reward) { Debug.Log("hook _didCompleteRewardedVideo: reward " + reward); };
		manager._didFailToLoadRewardedVideo = delegate { Debug.Log("hook _didFailToLoadRewardedVideo"); };
		manager._didDismissRewardedVideo = delegate { Debug.Log("hook _didDismissRewardedVideo"); };
		manager._didCloseRewardedVideo = delegate { Debug.Log("hook _didCloseRewardedVideo"); };
		part<AdManager>("AdManager", null);
		return manager;
	}

	private static MonoBehaviour guiHelper () {
		camera(12f);
		return part<GuiHelper>("GuiHelper", null);
	}

	private static GameObject make (string name, GameObject parent) {
		GameObject gameObject = new GameObject(name);
		if (parent != null) gameObject.transform.parent = parent.transform;
		gameObject.transform.localPosition = new Vector3();
		return gameObject;
	}

	private static GameObject shown (string name, GameObject parent) {
		GameObject gameObject = make(name, parent);
		gameObject.AddComponent<Renderer>();
		return gameObject;
	}

	private static T part<T> (string name, GameObject parent) where T : Component, new () {
		return make(name, parent).AddComponent<T>();
	}

	private static void camera (float x) {
		part<Camera>("Main Camera", null).transform.localPosition = new Vector3(x, 0f, -10f);
	}

	private static void music (string name) {
		GameObject track = make(name, null);
		track.AddComponent<AudioSource>();
		Resources.register("Prefabs/Music/" + name, track);
	}

	private static void clips (string name, GameObject parent, params string[] clipNames) {
		tk2dAnimatedSprite sprite = part<tk2dAnimatedSprite>(name, parent);
		sprite.anim.clipNames = clipNames;
	}
}

/// <summary>
/// The screen that opened the shop: it is told when the shop closes.
/// </summary>
public class ShopCaller : MonoBehaviour {
	private void onShopClosed () {
		print("ShopCaller - the shop is closed");
	}
}
