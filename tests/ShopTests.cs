/*
 * Drives the shop scene through the host, with StoreManager's static switches choosing whether a
 * tap pays, fails or the store fails to start. Results are read from the text meshes, the shop's
 * HUD flag, the log and the saved dna.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest {
	private static TShopScreen shop {
		get { return Object.FindObjectOfType<TShopScreen>(); }
	}

	private static string text (string name) {
		return find(name).GetComponent<tk2dTextMesh>().text;
	}

	[Fact]
	public void aPaidTierIsConsumedCreditedAndSaved () {
		run("TShopScreen");
		Assert.Equal("5500", text("Icon2Text"));
		Assert.Equal("$3.99", text("Icon2PriceText"));
		StoreManager.pays = true;
		// A paid tier-2 tap is expected to credit the listed 5500 DNA, show it and log the event.
		act("onTier2Handler", "frame");
		Assert.Equal("You received 5500 DNA.", text("MessageText"));
		Assert.True(logged("Flurry event DNA_TIER_2_NAME_ANDROID_5500"));
		act("onOkHandler");
		Assert.True(shop.hudEnabled);
		run("TShopScreen");
		Assert.Equal(5500, save.dna);
	}

	[Fact]
	public void anUnpaidTapCreditsNothingAndATapWhileTheHudIsOffDoesNothing () {
		run("TShopScreen", "onTier1Handler");
		Assert.True(logged("purchase cancelled, unpaid"));
		Assert.True(shop.hudEnabled);
		// GameObject.Find skips inactive objects, so null here means no visible processing
		// overlay.
		Assert.Null(find("ProcessingOverlay"));
		act("enableHud:false", "onTier1Handler");
		// Exactly one log line equals tier1, so the tap while the HUD is off adds none.
		Assert.Single(Engine.log, "tier1");
		Assert.Equal(0, save.dna);
	}

	[Fact]
	public void aStoreThatFailsToInitializeLeavesGreyIconsAndBuysNothing () {
		StoreManager.failsToInitialize = true;
		run("TShopScreen");
		Assert.Equal("Cannot initialize Payment System.", text("MessageText"));
		act("Escape");
		Assert.True(shop.hudEnabled);
		// Icons stay grey and a tap is refused with an error when the store failed to initialize.
		Assert.Equal(Color.gray, find("Icon1").GetComponent<tk2dSprite>().color);
		act("onTier1Handler");
		Assert.True(logged("Error: Payment API not ready"));
		Assert.DoesNotContain("tier1", Engine.log);
	}

	[Fact]
	public void aPurchaseFailureShowsTheErrorMessage () {
		StoreManager.failsPurchase = true;
		run("TShopScreen", "onTier3Handler");
		Assert.StartsWith("Something went horribly wrong", text("MessageText"));
		Assert.Equal(0, save.dna);
	}

	[Fact]
	public void backAndEscapeMoveTheCameraBackAndCallTheCaller () {
		run("TShopScreen");
		// The shop opens with the main camera at x 40; both Escape and back return it to 0 and
		// tell the caller.
		Assert.Equal(40f, Camera.main.transform.position.x);
		act("Escape");
		Assert.Equal(0f, Camera.main.transform.position.x);
		Assert.True(logged("ShopCaller - the shop is closed"));
		run("TShopScreen", "onBackHandler");
		Assert.Equal(0f, Camera.main.transform.position.x);
		Assert.True(logged("ShopCaller - the shop is closed"));
	}
}
