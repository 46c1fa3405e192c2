using GlobalInfo;
using UnityEngine;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void OpeningTheMenuLocksTheMissionsPastTheSavedProgressAndFollowsTheFlags () {
		// A saved 2 becomes maxLevelIndex, leaving missions up to the third open. Missions beyond
		// it are disabled.
		PlayerPrefs.SetInt("MaxLevel", 2);
		MainGameInfo.musicFlag = false;
		Open(1);
		Assert.Equal(2, MainGameInfo.maxLevelIndex);
		Assert.Equal(UIButtonColor.State.Normal, Find("mission_third").GetComponent<UIButton>().state);
		Assert.Equal(UIButtonColor.State.Disabled, Find("mission_forth").GetComponent<UIButton>().state);
		Assert.Equal(UIButtonColor.State.Disabled, Find("mission_fifth").GetComponent<UIButton>().state);
		// Each sprite name ends in "normal" when its flag is on and "pressed" when it is off. The
		// music flag also switches the camera's AudioSource.
		Assert.Equal("menu_btn_sound_normal", Find("menu_soundBut").GetComponent<UISprite>().spriteName);
		Assert.Equal("menu_btn_music_pressed", Find("menu_musicBut").GetComponent<UISprite>().spriteName);
		Assert.False(Camera.main.GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void PlaySlidesTheMenuOutAndBackBringsItIn () {
		Open(1);
		// Play asks for an interstitial through jflag. The menu panel stays up until its slide
		// finishes between 0.2 and 0.35 seconds.
		Run("OnPlayButtonPressed", "wait 0.2");
		Assert.True(Camera.main.GetComponent<AdmobGwangGo>().jflag);
		Assert.True(Active("menu_panel"));
		Run("wait 0.15");
		Assert.Equal(685f, Find("menu_playBut").transform.localPosition.x);
		Assert.False(Active("menu_panel"));
		Assert.True(Active("mission_panel"));
		Run("wait 0.5");
		Assert.Equal(1f, Alpha("mission_panel"));

		Run("OnBackButtonPressed", "wait 0.5");
		Assert.True(Active("menu_panel"));
		Assert.False(Active("mission_panel"));
		Assert.Equal(0f, Find("menu_playBut").transform.localPosition.x);
	}

	[Fact]
	public void ALockedMissionIsRefusedAndAnOpenOneShowsItsOwnBrief () {
		PlayerPrefs.SetInt("MaxLevel", 1);
		Open(1);
		// With MaxLevel 1, the third mission is locked, so pressing it opens no brief.
		Run("OnPlayButtonPressed", "wait 0.5", "OnMissionThree", "wait 0.5");
		Assert.False(Active("brief_panel"));

		// A non-zero score checks that choosing a mission resets it to 0 and sets currentLevel to
		// that mission.
		MainGameInfo.score = 7;
		Run("OnMissionTwo", "wait 0.5");
		Assert.Equal(GameLevel.SecondStage, MainGameInfo.currentLevel);
		Assert.Equal(0, MainGameInfo.score);
		Assert.True(Active("brief_panel"));
		Assert.True(Active("brief_2"));
		Assert.False(Active("brief_1"));
		// The brief shows only the chosen mission's sprite, while the mission panel fades out to
		// 0.
		Assert.Equal(0f, Alpha("mission_panel"));
	}

	[Fact]
	public void BriefBackReturnsToTheMissionPanel () {
		Open(1);
		Run("OnPlayButtonPressed", "wait 0.5", "OnMissionOne", "wait 0.5", "OnBriefBackButtonPressed", "wait 0.5");
		Assert.Equal(0f, Alpha("brief_panel"));
		Assert.Equal(1f, Alpha("mission_panel"));
		// Going back moves the brief's back button to x = -1000 and fades the mission panel in
		// again.
		Assert.Equal(-1000f, Find("brief_back").transform.localPosition.x);
	}

	[Fact]
	public void BeginHidesTheBannerAndOpensTheGameAtTheChosenMission () {
		Open(1);
		// Begin hides the banner and loads level 2. The analytics screen name is logged only once
		// the new scene has run a frame.
		Run("OnPlayButtonPressed", "wait 0.5", "OnMissionOne", "wait 0.5", "OnMainGamePlay");
		Assert.Contains("banner hidden", output.ToString());
		Assert.Equal(2, Application.loadedLevel);
		Run("wait 0.02");
		Assert.Contains("analytics screen NWCFirstMission", output.ToString());
		Assert.True(Active("firstStage_Origin"));
	}

	[Fact]
	public void ExitAsksFirstNoBringsTheMenuBackYesQuits () {
		Open(1);
		Run("OnExitButtonPressed", "wait 0.4");
		Assert.True(Active("exit_panel"));
		Assert.Equal(1f, Alpha("exit_panel"));
		// The exit panel fades in while the outline fades out; No reverses both without quitting.
		Assert.Equal(0f, Alpha("outline"));

		Run("OnNoExitButtonPressed", "wait 0.4");
		Assert.Equal(0f, Alpha("exit_panel"));
		Assert.Equal(1f, Alpha("menu_exitBut"));
		Assert.False(Engine.quit);

		Run("OnYesExitButtonPressed");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MoreGamesOpensTheStorePage () {
		Open(1);
		Run("OnMoreButtonPressed");
		// The store page address is expected in the log line printed by Application.OpenURL.
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.gunshipbattle&hl=en", output.ToString());
	}

	[Fact]
	public void SoundAndMusicButtonsFlipTheFlagsAndTheSpritesAndMusicFollow () {
		Open(1);
		// One press turns off each flag; sound then reads "pressed", and music reads "pressed"
		// with the camera's AudioSource disabled.
		Run("OnSoundButtonPressed", "OnMusicButtonPressed", "wait 0.02");
		Assert.False(MainGameInfo.soundFlag);
		Assert.Equal("menu_btn_sound_pressed", Find("menu_soundBut").GetComponent<UISprite>().spriteName);
		Assert.Equal("menu_btn_music_pressed", Find("menu_musicBut").GetComponent<UISprite>().spriteName);
		Assert.False(Camera.main.GetComponent<AudioSource>().enabled);

		// A second press turns music back on and re-enables the AudioSource.
		Run("OnMusicButtonPressed", "wait 0.02");
		Assert.True(MainGameInfo.musicFlag);
		Assert.True(Camera.main.GetComponent<AudioSource>().enabled);
	}
}
