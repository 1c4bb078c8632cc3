/*
 * Checks saved and persistent state: values written through SaveDataManager and saveData are
 * expected to read back after Engine.reset and take effect on volume and quality, and a new
 * install to hold the defaults. The other classes check that a music track object lives on across
 * scene loads, how level records total medals and pick a high score, and where the guide plane's
 * gizmos are drawn.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest {
	[Fact]
	public void aSavedGameIsReadBackAndApplied () {
		save.dna = 120;
		save.currentCharacter = ECharacter.CHARACTER_NAGA;
		save.soundEnabled = false;
		save.quality = 4;
		save.currentMode = SaveDataManager.ECurrentMode.SURVIVAL;
		save.fly.unlocked = true;
		save.dino.unlocked = false;
		save.saveData();
		Engine.reset();
		Assert.Equal(120, save.dna);
		Assert.Equal(ECharacter.CHARACTER_NAGA, save.currentCharacter);
		Assert.Equal(SaveDataManager.ECurrentMode.SURVIVAL, save.currentMode);
		Assert.True(save.fly.unlocked);
		Assert.False(save.dino.unlocked || save.naga.unlocked);
		// Sound off is expected to be applied as a volume of 0, and quality 4 as the current
		// level.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(4, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void aNewGameHasTheDinoAndNothingElse () {
		// GameTest deleted the save file, so these are a new install's values.
		Assert.True(save.dino.unlocked);
		Assert.False(save.naga.unlocked || save.fly.unlocked || save.bear.unlocked || save.hydra.unlocked);
		Assert.Equal(ECharacter.CHARACTER_DINO, save.currentCharacter);
		Assert.Equal(0, save.dna);
		Assert.True(save.soundEnabled);
		Assert.Equal(1f, AudioListener.volume);
	}
}

public class MusicTests : GameTest {
	[Fact]
	public void theSameTrackKeepsPlayingAcrossLoadsAndAnotherReplacesIt () {
		run("TMenuCharacterSelect", "onBackHandler");
		GameObject track = find("MenuTheme(Clone)");
		Assert.True(track.audio.isPlaying);
		Scenes.build("TMenuMain");
		Engine.frame();
		// Loading the main menu is expected to keep this very track object, not a second copy.
		Assert.Same(track, find("MenuTheme(Clone)"));
		Assert.Single(Engine.objects.FindAll(o => o.name == "MenuTheme(Clone)"));
		act("onStartHandler");
		Scenes.build("TSurvivalMode");
		Engine.frame();
		// Entering survival mode is expected to drop the menu track for the play theme.
		Assert.Null(find("MenuTheme(Clone)"));
		Assert.True(find("PlayTheme(Clone)").audio.isPlaying);
	}
}

public class RecordTests : GameTest {
	[Fact]
	public void medalsAddUpHighScoreTakesTheBestAndNewRecordsAreLocked () {
		LevelProperties level = new LevelProperties();
		level.bronzeMedalsRequirement = 2;
		level.silverMedalsRequirement = 3;
		level.goldMedalsRequirement = 1;
		level.developerMedalsRequirement = 7;
		// 6 is bronze plus silver plus gold, 2 + 3 + 1; adding the developer's 7 would give 13.
		Assert.Equal(6, level.getMedalRequirementAsOne());
		LevelSaveData record = new LevelSaveData();
		// A new record is expected to start locked, unfinished and with a high score of 0.
		Assert.True(record.locked);
		Assert.False(record.perfect || record.completed);
		Assert.Equal(0, record.highScore);
		record.scoreDino = 5;
		record.scoreNaga = 9;
		record.scoreFly = 9;
		record.scoreBear = 2;
		record.scoreHydra = 12;
		// The best of 5, 9, 9, 2 and 12 is 12; with the hydra at -4 the tied 9 becomes the best.
		Assert.Equal(12, record.highScore);
		record.scoreHydra = -4;
		Assert.Equal(9, record.highScore);
	}
}

public class GizmoTests : GameTest {
	[Fact]
	public void thePlaneIsDrawnAtTheCamerasX () {
		// Before the camera command the plane is centred at x 12 and after it at the camera's
		// -30.5, with the same size and colour.
		run("GuiHelper", "OnDrawGizmos", "camera:-30.5", "OnDrawGizmos");
		Assert.Contains("Gizmos.DrawWireCube centre (12, 0, 0) size (75, 0.01, 75) colour RGBA(1, 0, 0, 0.2)", Engine.log);
		Assert.Contains("Gizmos.DrawCube centre (12, 0, 0) size (75, 0.01, 75) colour RGBA(1, 0, 0, 0.2)", Engine.log);
		Assert.Contains("Gizmos.DrawWireCube centre (-30.5, 0, 0) size (75, 0.01, 75) colour RGBA(1, 0, 0, 0.2)", Engine.log);
	}
}
