using UnityEngine;
using Xunit;

public class ProgressBarTests : GameTest {
	private static float iconX {
		get { return find("HeadIcon").transform.localPosition.x; }
	}

	[Fact]
	public void theIconMovesAlongTheBarsScaledWidth () {
		// 30 of 60 puts the icon at x 0 and, with the trailing false, without an iTween move; 60
		// of 60 then moves it to x 100.
		run("TProgressBar", "updateBar:30:60:false");
		Assert.Equal("dino", clip("HeadIcon"));
		Assert.Equal(0f, iconX);
		Assert.False(logged("iTween.MoveTo"));
		act("updateBar:60:60");
		Assert.Equal(100f, iconX);
		Assert.Equal(1, count("iTween.MoveTo HeadIcon to x 100"));
		// The same value again is expected to start no second move.
		act("updateBar:60:60");
		Assert.Equal(1, count("iTween.MoveTo"));
	}

	[Fact]
	public void theIconShowsTheCurrentCharacterAndSurvivalRemovesTheBar () {
		save.currentCharacter = ECharacter.CHARACTER_FLY;
		save.saveData();
		run("TProgressBar");
		Assert.Equal("fly", clip("HeadIcon"));
		Assert.Equal(-100f, iconX);
		// Survival mode is expected to remove the whole progress bar.
		run("--survival", "TProgressBar");
		Assert.Null(find("LevelProgress"));
	}
}

public class SuperMetterTests : GameTest {
	private static tk2dSprite sprite (string name) {
		return find(name).GetComponent<tk2dSprite>();
	}

	[Fact]
	public void theBarScalesAndFadesWithTheFraction () {
		run("TSuperMetter", "updateBar:3:4");
		Assert.Equal(0.75f, find("SuperMetter").transform.localScale.y);
		Assert.Equal(0.75f, sprite("SuperMetter").color.a);
		Assert.Equal(0.75f, sprite("SuperMetterFrame").color.a);
		Assert.Equal(0.75f, sprite("SuperMetterLight").color.a);
		// 9 of 4 is held at a full bar of 1.
		act("updateBar:9:4");
		Assert.Equal(1f, find("SuperMetter").transform.localScale.y);
		// 0.02 of 1 scales the bar to 0.02 while the frame's alpha stays at 0.1, so the fade has a
		// floor the scale lacks.
		act("updateBar:0.02:1");
		Assert.Equal(0.02f, find("SuperMetter").transform.localScale.y);
		Assert.Equal(0.1f, sprite("SuperMetterFrame").color.a);
	}

	[Fact]
	public void theGlowShowsWhenDisabledAndAlwaysInSuperMode () {
		run("TSuperMetter", "enableBar:true");
		Assert.False(shown("SuperGlow"));
		act("enableBar:false");
		Assert.True(shown("SuperGlow"));
		act("superMode:true", "enableBar:true");
		Assert.True(shown("SuperGlow"));
		Assert.Equal(Color.yellow, sprite("SuperMetter").color);
		act("superMode:false", "enableBar:true");
		Assert.False(shown("SuperGlow"));
		Assert.Equal(Color.green, sprite("SuperMetter").color);
	}
}

public class SurvivalModeTests : GameTest {
	[Fact]
	public void everySectionIsActivatedInitializedAndStartedOnce () {
		run("TSurvivalMode", "frame");
		foreach (TSectionManager section in find("Layers").GetComponentsInChildren<TSectionManager>(true)) {
			Assert.True(section.gameObject.active && section.initialized && section.started);
			Assert.Equal(1, count("Section started: " + section.name));
		}
		Assert.Equal(3, count("Section started"));
		// GameObject.Find skips inactive objects, so null here means the pause screen is missing
		// or inactive.
		Assert.Null(find("PauseScreen"));
		Assert.NotNull(find("AnimationCamera"));
		Assert.True(find("PlayTheme(Clone)").audio.isPlaying);
	}

	[Fact]
	public void withoutSectionsAnErrorIsPrintedAndNothingStarts () {
		Scenes.build("TSurvivalMode");
		foreach (TSectionManager section in find("Layers").GetComponentsInChildren<TSectionManager>(true)) {
			// Object.Destroy removes each section from the scene at once, before either frame
			// runs.
			Object.Destroy(section.gameObject);
		}
		Engine.frame();
		Engine.frame();
		Assert.True(logged("Error in Manager Game: No sections found."));
		Assert.False(logged("Section started"));
	}
}
