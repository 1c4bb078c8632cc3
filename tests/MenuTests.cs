using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest {
	[Fact]
	public void bannerPointsAreAddedSavedAndRecorded () {
		run("TMenuMain", "onBannerPoints:true:50:x");
		Assert.True(find("MenuTheme(Clone)").audio.isPlaying);
		Assert.True(find("ExitButton").active);
		Assert.Contains("Flurry event BTN_BANNER_DNA points=50", Engine.log);
		// The 50 points must still be there when the menu starts again.
		run("TMenuMain");
		Assert.Equal(50, save.dna);
	}

	[Fact]
	public void failedOrEmptyRewardCreditsNothing () {
		// A failed reward and a reward of zero points are both expected to leave dna at 0 and log
		// no event.
		run("TMenuMain", "onBannerPoints:false:50:x", "onBannerPoints:true:0:x");
		Assert.Equal(0, save.dna);
		Assert.False(logged("BTN_BANNER_DNA"));
	}

	[Fact]
	public void buttonsReachTheirLevelsTheAdPageAndQuit () {
		run("TMenuMain", "onStartHandler");
		Assert.Equal("selectModeMenu", Application.loadedLevelName);
		run("TMenuMain", "onOptionsHandler");
		Assert.Equal("optionsMenu", Application.loadedLevelName);
		run("TMenuMain", "onCreditsHandler");
		Assert.Equal("CreditsScene", Application.loadedLevelName);
		run("TMenuMain", "onMoreGamesHandler", "setText:Hello", "onExitHandler");
		Assert.True(logged("more-apps page shows"));
		Assert.Equal("Hello", find("InfoOption").GetComponent<tk2dTextMesh>().text);
		Assert.True(shown("InfoOption"));
		Assert.True(logged("Application.Quit"));
		// Escape is expected to quit as the exit button does, with no level loaded.
		run("TMenuMain", "Escape");
		Assert.True(logged("Application.Quit"));
		Assert.Equal(string.Empty, Application.loadedLevelName);
	}
}

public class OptionsTests : GameTest {
	[Fact]
	public void soundOffIsSavedAtOnceAndKeptAtTheNextStart () {
		run("TMenuOptions", "onSoundHandler");
		// This second run is a new start, so the muted volume and the off graphic must come from
		// the saved setting.
		run("TMenuOptions");
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(save.soundEnabled);
		Assert.Equal("soundoff", clip("SoundButtonGraphic"));
		act("onSoundHandler");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal("soundon", clip("SoundButtonGraphic"));
	}

	[Fact]
	public void graphicsCyclesThroughEveryLevelAndBackSavesIt () {
		run("TMenuOptions");
		int levels = QualitySettings.names.Length;
		// After i taps the level is i modulo the number of levels: with four levels the taps give
		// 1, 2, 3 and then 0, so the loop ends on the first level.
		for (int i = 1; i <= levels; i++) {
			act("onGraphicsHandler");
			Assert.Equal(i % levels, QualitySettings.GetQualityLevel());
			Assert.Equal(QualitySettings.names[i % levels], clip("GraphicsButtonGraphic"));
		}
		// One more tap gives level 1, which back saves and the next start reads.
		act("onGraphicsHandler", "onBackHandler");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		run("TMenuOptions");
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void escapeSavesAndIntroComesBackHere () {
		run("TMenuOptions", "onGraphicsHandler", "Escape");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Engine.reset();
		// The 1 chosen by the single tap is expected to outlast Engine.reset, so Escape must have
		// saved it.
		Assert.Equal(1, save.quality);
		run("TMenuOptions", "onIntroHandler");
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Equal("optionsMenu", GlobalData.instance().nextIntroState);
	}
}

public class CharacterSelectTests : GameTest {
	[Fact]
	public void savedCharacterIsHighlightedAndLocksShown () {
		run("TMenuCharacterSelect");
		Assert.True(shown("Dino"));
		Assert.True(find("DinoSelectSound").audio.isPlaying);
		Assert.True(find("StartButton").active);
		Assert.Equal(ECharacter.CHARACTER_DINO, GlobalData.instance().currentCharacter);
		// On a new save only the dino is unlocked; bear and hydra are expected to show their
		// Locked objects, not their Lock ones.
		Assert.True(shown("NagaLock") && shown("FlyLock") && shown("BearLocked") && shown("HydraLocked"));
		Assert.False(shown("BearLock") || shown("HydraLock") || shown("Bear") || shown("Naga"));
	}

	[Fact]
	public void tappingAnUnlockedOneSelectsItAndBackSavesTheChoice () {
		// The unlock is written to the save before the scene starts, so the menu can read it.
		save.naga.unlocked = true;
		save.saveData();
		run("TMenuCharacterSelect", "onNagaHandler");
		Assert.True(shown("Naga"));
		Assert.False(shown("Dino") || shown("NagaLock"));
		Assert.True(find("NagaSelectSound").audio.isPlaying);
		Assert.Equal(ECharacter.CHARACTER_NAGA, GlobalData.instance().currentCharacter);
		act("Escape");
		Assert.Equal("stageStatusMenu", Application.loadedLevelName);
		run("TMenuCharacterSelect");
		Assert.True(shown("Naga"));
		Assert.True(find("StartButton").active);
		Assert.Equal(ECharacter.CHARACTER_NAGA, save.currentCharacter);
	}

	[Fact]
	public void theSelectedOneAgainDoesNothingAndALockedOneOpensTheShop () {
		run("TMenuCharacterSelect");
		// Cleared so that any replay of the dino's sound by tapping it again would show.
		find("DinoSelectSound").audio.isPlaying = false;
		act("onDinoHandler", "onBearHandler");
		Assert.False(find("DinoSelectSound").audio.isPlaying);
		Assert.True(logged("BEAR COOMING SOON"));
		act("onFlyHandler");
		Assert.Equal("buyMonsterMenu", Application.loadedLevelName);
		Assert.Equal(ECharacter.CHARACTER_FLY, GlobalData.instance().characterForBuy);
		Assert.Equal(ECharacter.CHARACTER_DINO, save.currentCharacter);
		run("TMenuCharacterSelect", "onUpgradeHandler");
		Assert.Equal("upgradeMonsterMenu", Application.loadedLevelName);
	}
}
