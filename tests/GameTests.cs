/*
 * Plays level 2 through its missions and checks what the game keeps in MainGameInfo, PlayerPrefs,
 * Time and the scene objects. The tests cover mission setup, wave timing, the HUD, stage clear,
 * game over, pause, leaving, replay, the menu button and the joystick buttons. Play's constructor
 * resets the shared static state before each test, so every test starts from the first mission
 * with sound and music on.
 */
using GlobalInfo;
using UnityEngine;
using Xunit;

public class GameTests : Play {

	[Fact]
	public void TheFirstMissionSetsItsStateAndBringsItsLabelAndReinforcementsInTime () {
		// Both values are set before opening, so the asserts below show that opening the mission
		// overwrites health and sets the volume from the flag.
		MainGameInfo.soundFlag = false;
		MainGameInfo.health = 5;
		Open(2);
		Assert.Equal(200, MainGameInfo.health);
		Assert.Equal(20, MainGameInfo.maxGTAAmmo);
		Assert.Equal(500, MainGameInfo.maxGTGAmmo);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("analytics screen NWCFirstMission", output.ToString());
		Assert.True(Active("enemy1_1"));
		Assert.False(Active("enemy1_5"));
		// The mission label is expected between 2.9 and 3.1 seconds after the first frame.
		Run("wait 2.9");
		Assert.False(Active("mission_1"));
		// The fifth enemy arrives between 17.9 and 18.1 seconds: still inactive here, active after
		// the next 0.2.
		Run("wait 0.2", "wait 14.8");
		Assert.True(Active("mission_1"));
		Assert.False(Active("enemy1_5"));
		Run("wait 0.2");
		Assert.True(Active("enemy1_4"));
		Assert.True(Active("enemy1_5"));
	}

	[Fact]
	public void TheThirdMissionStartsThroughTheNextLevelPathWithItsOwnWave () {
		// The mission comes from currentLevel, so this opens the third stage directly. It is not
		// reached through a clear.
		MainGameInfo.currentLevel = GameLevel.ThirdStage;
		Open(2);
		Run("wait 0.02");
		Assert.Equal(400, MainGameInfo.health);
		Assert.Equal(30, MainGameInfo.maxGTAAmmo);
		Assert.Equal(700, MainGameInfo.maxGTGAmmo);
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Active("thirdStage_Origin"));
		Assert.False(Active("secondStage_Origin"));
		Run("wait 3.1");
		Assert.True(Active("mission_3"));
		// Enemy 3_14 is a late reinforcement that appears between 63 and 123 seconds after the
		// first frame.
		Run("wait 60");
		Assert.False(Active("enemy3_14"));
		Run("wait 60");
		Assert.True(Active("enemy3_14"));
	}

	[Fact]
	public void TheHudShowsEnemiesLeftAndAmmoWithZeroAtOrBelowZero () {
		Open(2);
		// Two of the five first-stage enemies are shot down, leaving 3 / 5 = 0.6 for the progress
		// bar.
		Run("destroy enemy1_1", "destroy enemy1_2", "set maxGTAAmmo 0", "set maxGTGAmmo 7", "wait 0.05");
		Assert.Equal(0.6f, Find("enemyProgressBar").GetComponent<UISlider>().value, 3);
		Assert.Equal("0", Find("gtaLabel").GetComponent<UILabel>().text);
		Assert.Equal("7", Find("gtgLabel").GetComponent<UILabel>().text);
		// A negative count is still shown as "0".
		Run("set maxGTGAmmo -3", "wait 0.02");
		Assert.Equal("0", Find("gtgLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ClearingAStageMovesOnSavesTheProgressAndShowsTheClearPanelAfterThreeSeconds () {
		Open(2);
		for (int e = 1; e <= 5; e++) {
			Run("destroy enemy1_" + e);
		}
		Run("wait 0.05");
		// A clear advances currentLevel at once. The saved MaxLevel is the new stage's index from
		// zero, so SecondStage saves 1.
		Assert.Equal(GameLevel.SecondStage, MainGameInfo.currentLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("MaxLevel"));
		// The clear panel appears between 2.85 and 3.05 seconds after the clear. Time stops only
		// once it is shown.
		Run("wait 2.8");
		Assert.False(Active("levelClear"));
		Assert.Equal(1f, Time.timeScale);
		Run("wait 0.2");
		Assert.True(Active("levelClear"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ProgressIsSavedOnlyUpwards () {
		// A saved 3 stays above the 1 that clearing the first stage would give, so saving never
		// lowers it.
		PlayerPrefs.SetInt("MaxLevel", 3);
		Open(2);
		ClearStage(1, 5);
		Run("OnMenuButtonPressed");
		Assert.Equal(3, PlayerPrefs.GetInt("MaxLevel"));
	}

	[Fact]
	public void NextShowsTheNextBriefBackReturnsAndBeginStartsThatStage () {
		Open(2);
		ClearStage(1, 5);
		Run("OnNextLevelPressed", "wait 0.4");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Active("mission_brief"));
		Assert.True(Active("brief_sprite_2"));
		Assert.False(Active("brief_sprite_1"));

		Run("OnMissionBackPressed", "wait 0.4");
		Assert.False(Active("mission_brief"));
		Assert.Equal(1f, Alpha("levelClear"));

		Run("OnNextLevelPressed", "wait 0.4", "OnMissionBeginPressed", "wait 0.4");
		Assert.False(Active("mission_brief"));
		Assert.True(Active("secondStage_Origin"));
		// Each stage sets its own health: 200 for the first, 300 for the second, 400 for the
		// third.
		Assert.Equal(300, MainGameInfo.health);
		Run("wait 3");
		Assert.True(Active("mission_2"));
	}

	[Fact]
	public void AfterTheFifthMissionNextShowsComingSoonAndUnlocksEveryMission () {
		MainGameInfo.currentLevel = GameLevel.FifthStage;
		Open(2);
		// The fifth stage has 19 enemies; clearing it moves currentLevel to SixthStage.
		ClearStage(5, 19);
		Assert.Equal(GameLevel.SixthStage, MainGameInfo.currentLevel);
		Run("OnNextLevelPressed", "wait 0.4");
		Assert.True(Active("comingSoon"));
		// The saved value stays at 4, the fifth mission's index. It does not follow the pattern to
		// 5 for SixthStage.
		Assert.Equal(4, PlayerPrefs.GetInt("MaxLevel"));
		Assert.Equal(4, MainGameInfo.maxLevelIndex);

		Run("OnComingSoonBack", "wait 0.4");
		Assert.False(Active("comingSoon"));
		Assert.Equal(1f, Alpha("levelClear"));
	}

	/// <summary>
	/// Health triggers game over only below zero, and ammo only when both counts are below zero.
	/// The label shows at once, and the fail panel follows about 5 seconds later.
	/// </summary>
	[Theory]
	[InlineData("set health -1", true)]
	[InlineData("set health 0", false)]
	[InlineData("set maxGTAAmmo -1", false)]
	public void GameOverComesOnHealthBelowZeroOrBothAmmoCountsBelowZero (string change, bool over) {
		Open(2);
		Run(change, "wait 5.1");
		Assert.Equal(over, Active("gameOverLabel"));
		Assert.Equal(over, Active("levelFail"));
		Run("set maxGTGAmmo -1", "set maxGTAAmmo -1", "wait 0.05");
		Assert.True(Active("gameOverLabel"));
		Run("wait 5.1");
		Assert.True(Active("levelFail"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void GameOverStartsOnceThoughBothCausesHoldForManyFrames () {
		Open(2);
		// All three causes hold on every frame of the 5.1 seconds. Exactly one TweenAlpha on
		// levelFail shows that the game-over sequence ran only once.
		Run("set health -1", "set maxGTAAmmo -1", "set maxGTGAmmo -1", "wait 5.1");
		Assert.Single(Find("levelFail").GetComponents<TweenAlpha>());
	}

	[Fact]
	public void PauseStopsTimeAndControlsAndResumeBringsThemBack () {
		Open(2);
		Run("OnEscapeState", "wait 0.4");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(Active("touchController"));
		Assert.False(Active("mouseController"));
		Assert.False(Find("mainPlayer").GetComponent<RadarSystem>().enabled);
		// The pause menu fades in with time stopped because the tweens run on unscaled time.
		Assert.Equal(1f, Alpha("pauseMenu"));

		Run("OnResumeButtonPressed", "wait 0.2");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Active("touchController"));
		Assert.True(Find("mainPlayer").GetComponent<RadarSystem>().enabled);
		// Time and controls come back at once, but the volume is restored only between 0.2 and 0.4
		// seconds after resuming.
		Assert.Equal(0f, AudioListener.volume);
		Run("wait 0.2");
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(Active("pauseMenu"));
	}

	[Fact]
	public void LeavingAsksFirstNoResumesYesSavesAndQuits () {
		Open(2);
		Run("OnExitButtonPressed", "wait 0.1");
		Assert.True(Active("exitSelectMenu"));
		Assert.Equal(0f, Time.timeScale);
		// While the question is up, the exit button's collider is off, so it cannot be pressed
		// again.
		Assert.False(Find("exitBut").GetComponent<BoxCollider>().enabled);

		Run("OnNoExitLevel", "wait 0.4");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("exitSelectMenu"));
		Assert.True(Find("exitBut").GetComponent<BoxCollider>().enabled);

		// Leaving at SecondStage saves 1 before Application.Quit sets Engine.quit.
		Run("set currentLevel SecondStage", "OnYesExitLevel");
		Assert.Equal(1, PlayerPrefs.GetInt("MaxLevel"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ReplayStartsTheMissionAgainAndAfterAClearTheOneJustCleared () {
		Open(2);
		Run("destroy enemy1_1", "OnReplayButtonPressed", "wait 0.05");
		Assert.Equal(GameLevel.FirstStage, MainGameInfo.currentLevel);
		// Replay during a mission restores the full wave of five, including the enemy destroyed
		// just before.
		Assert.Equal(5, Find("firstStage_Origin").transform.childCount);

		ClearStage(1, 5);
		// After a clear, currentLevel is already SecondStage, yet replay goes back to FirstStage
		// and restarts time.
		Run("OnReplayButtonPressed", "wait 0.05");
		Assert.Equal(GameLevel.FirstStage, MainGameInfo.currentLevel);
		Assert.True(Active("firstStage_Origin"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MenuSavesTheProgressAndOpensTheMenuScene () {
		Open(2);
		// Pausing first shows that the menu button restores the time scale. ThirdStage saves 2,
		// and the menu scene is level 1.
		Run("OnEscapeState", "set currentLevel ThirdStage", "OnMenuButtonPressed");
		Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Find("menu_panel"));
	}

	[Fact]
	public void JoystickButtonsSetTheAxisAndReleaseClearsIt () {
		Open(2);
		Run("OnLeftJoystickPressed");
		Assert.Equal(-1f, MainGameInfo.axisValue);
		Run("OnLeftJoystickReleased");
		Assert.Equal(0f, MainGameInfo.axisValue);
		Run("OnRightJoystickPressed");
		Assert.Equal(1f, MainGameInfo.axisValue);
		// Each release returns the axis to 0; left gives -1 and right gives 1.
		Run("OnRightJoystickReleasd");
		Assert.Equal(0f, MainGameInfo.axisValue);
	}
}
