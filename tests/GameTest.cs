using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene, the singletons and the stand-ins are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new install: no save, the engine and the stand-ins at their start. The
/// scripts run through the example host, as the program is started.
/// </summary>
public class GameTest {
	public GameTest () {
		File.Delete(PlayerPrefs.file);
		StoreManager.pays = false;
		StoreManager.failsToInitialize = false;
		StoreManager.failsPurchase = false;
		AdManager.AdsDisabled = false;
		typeof(AdManager).GetField("cachedStartUpInterstitialCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		Engine.reset();
	}

	protected static void run (params string[] args) {
		Assert.Equal(0, Host.run(args));
	}

	protected static void act (params string[] actions) {
		foreach (string action in actions) {
			Assert.Null(Host.act(null, action));
		}
	}

	protected static GameObject find (string name) {
		return GameObject.Find(name);
	}

	protected static bool shown (string name) {
		return find(name).renderer.enabled;
	}

	protected static string clip (string name) {
		tk2dAnimatedSprite sprite = find(name).GetComponent<tk2dAnimatedSprite>();
		return sprite.anim.clipNames[sprite.clipId];
	}

	protected static bool logged (string text) {
		return count(text) > 0;
	}

	protected static int count (string text) {
		return Engine.log.FindAll(line => line.Contains(text)).Count;
	}

	protected static SaveDataManager save {
		get { return SaveDataManager.instance(); }
	}
}
