/*
 * Runs the title screen's menu, mission-select, briefing and exit panels by switching which panel
 * is active and animating titles, buttons and panels with position and alpha tween components.
 * Each public handler starts a coroutine that follows the same steps: destroy any tween still on
 * the objects it will move, wait for the end of the frame, then add new tweens with fresh from, to
 * and duration values. Update runs every frame. It copies the shared sound and music flags in
 * GlobalInfo.MainGameInfo onto the button sprites and the camera's AudioSource, and it disables
 * mission buttons above the unlocked index that Start reads from PlayerPrefs. Picking an unlocked
 * mission resets the score, records the level and shows that mission's briefing. OnMainGamePlay
 * then loads scene index 2.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Every public On... method takes no arguments, so it can be bound as a button callback. Several
/// coroutines animate the same GameObjects. Because each one first removes whatever tween an
/// earlier transition left behind, a second press replaces the running animation instead of
/// stacking a second tween on top of it.
/// </summary>
public class MainMenuBehaviour : MonoBehaviour {	
	/// <summary>
	/// When shown, these buttons rest at play (0,-135), more (-300,-50), sound (300,-50), exit
	/// (-275,-140) and music (275,-140). The coroutines push them off to x = 685 or x = -685 on the
	/// same row when hiding them.
	/// </summary>
	public GameObject menu_playBut, menu_musicBut, menu_moreBut, menu_exitBut, menu_soundBut;
	
	/// <summary>
	/// Mission buttons one to five. Update sets the ones above
	/// GlobalInfo.MainGameInfo.maxLevelIndex to the Disabled state every frame.
	/// </summary>
	public GameObject mission_first, mission_second, mission_third, mission_forth, mission_fifth;
	public GameObject mission_back;
	
	/// <summary>
	/// Must hold at least five entries, because each mission handler loops over indices 0 to 4.
	/// Index i is the briefing shown for mission i + 1, and the other four are hidden.
	/// </summary>
	public GameObject[] mission_brief;
	/// <summary>
	/// brief_back sits at (-250,0) while the briefing is shown and at (-1000,0) when hidden.
	/// brief_begin sits at (250,-220) when shown and at (1000,-220) when hidden.
	/// </summary>
	public GameObject brief_back, brief_begin;
	
	/// <summary>
	/// Panels are switched with SetActive and faded with TweenAlpha. Some transitions only fade a
	/// panel to alpha 0 and leave it active, so "invisible" and "inactive" are not always the same
	/// here.
	/// </summary>
	public GameObject menu_panel, mission_panel, exit_panel, brief_panel;
		
	/// <summary>
	/// Fades in whenever the main menu comes back, and fades out when the exit panel or a briefing
	/// appears.
	/// </summary>
	public GameObject outline;
	/// <summary>
	/// Titles slide along y = 210. x = 0 is on screen, and the off-screen positions used are ±1400,
	/// or ±1000 on the mission-back path.
	/// </summary>
	public GameObject mainTitle, missionTitle, briefTitle;
	
	/// <summary>
	/// UI sprites whose spriteName Update rewrites every frame from the global flags.
	/// </summary>
	public UISprite sound, music;
		
	/// <summary>
	/// Both start true. OnSoundButtonPressed flips soundFlag together with the global flag, but the
	/// sprite and audio state shown on screen come only from GlobalInfo.
	/// </summary>
	bool soundFlag = true, musicFlag = true;

	// Use this for initialization
	void Start () {
		// Puts the listener back to full volume each time this scene starts, whatever value an
		// earlier scene left it at.
		AudioListener.volume = 1.0f;
		// PlayerPrefs.GetInt returns 0 when the key has never been saved. A first run therefore
		// gets maxLevelIndex 0, and Update's case 0 disables missions two to five.
		GlobalInfo.MainGameInfo.maxLevelIndex = PlayerPrefs.GetInt("MaxLevel");
	}
	
	// Update is called once per frame
	void Update () {	
	
		// Reads the shared flag every frame, so the button image follows the flag no matter which
		// script changed it. The "normal" sprite means on and the "pressed" sprite means off.
		if(GlobalInfo.MainGameInfo.soundFlag)
		{
			sound.spriteName = "menu_btn_sound_normal";
		}
		else
		{
			sound.spriteName = "menu_btn_sound_pressed";
		}
		
		if(GlobalInfo.MainGameInfo.musicFlag)
		{
			music.spriteName = "menu_btn_music_normal";
		}
		else
		{
			music.spriteName = "menu_btn_music_pressed";
		}
		
		// Music is switched by enabling or disabling the AudioSource on Camera.main. If there is
		// no main camera, or it has no AudioSource, this line throws a NullReferenceException
		// every frame.
		if(GlobalInfo.MainGameInfo.musicFlag == true)
		{
			Camera.main.GetComponent<AudioSource>().enabled  = true;
		}
		else if(GlobalInfo.MainGameInfo.musicFlag == false)
		{
			Camera.main.GetComponent<AudioSource>().enabled  = false;
		}
		
		// Example: with maxLevelIndex 2, case 2 disables missions four and five and leaves one to
		// three untouched. A value of 4 or more, or a negative one, falls to default and changes
		// nothing. The switch only ever sets Disabled, and it runs every frame, so a locked button
		// set to another state elsewhere is disabled again on the next frame.
		switch(GlobalInfo.MainGameInfo.maxLevelIndex)
		{
		case 0:
			mission_second.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			mission_third.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			mission_forth.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			mission_fifth.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			break;
		case 1:
			mission_third.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			mission_forth.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			mission_fifth.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			break;
		case 2:
			mission_forth.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			mission_fifth.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			break;
		case 3:
			mission_fifth.GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Sets jflag on the AdmobGwangGo component of the main camera before starting the slide to
	/// mission select. That component must exist on Camera.main, or this throws before the
	/// coroutine starts.
	/// </summary>
	public void OnPlayButtonPressed()
	{
		Camera.main.GetComponent<AdmobGwangGo>().jflag = true;
		StartCoroutine(OnPlayAction());
	}
	
	IEnumerator OnPlayAction()
	{
		// Clears every tween this transition will replace, including any left by a half-finished
		// earlier transition. Unity's Destroy only takes effect at the end of the frame, which is
		// why the wait below is needed.
		if(mainTitle.GetComponent<TweenPosition>() != null)
		{
			Destroy(mainTitle.GetComponent<TweenPosition>());
		}
		if(missionTitle.GetComponent<TweenPosition>() != null)
		{
			Destroy(missionTitle.GetComponent<TweenPosition>());
		}
		if(menu_playBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_playBut.GetComponent<TweenPosition>());
		}
		if(menu_playBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_playBut.GetComponent<TweenAlpha>());
		}
		if(menu_musicBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_musicBut.GetComponent<TweenPosition>());
		}
		if(menu_musicBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_musicBut.GetComponent<TweenAlpha>());
		}
		if(menu_moreBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_moreBut.GetComponent<TweenPosition>());
		}
		if(menu_moreBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_moreBut.GetComponent<TweenAlpha>());
		}
		if(menu_exitBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_exitBut.GetComponent<TweenPosition>());
		}
		if(menu_exitBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_exitBut.GetComponent<TweenAlpha>());
		}
		if(menu_soundBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_soundBut.GetComponent<TweenPosition>());
		}
		if(menu_soundBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_soundBut.GetComponent<TweenAlpha>());
		}
		if(mission_panel.GetComponent<TweenAlpha>() != null)
		{
			Destroy(mission_panel.GetComponent<TweenAlpha>());
		}

		// Lets the Destroy calls above complete. Without this wait, GetComponent after
		// AddComponent could still return the old tween that is about to vanish, and the new tween
		// would keep its default values.
		yield return new WaitForEndOfFrame();
		// The mission title slides in from x = 1400 to 0 while the main title slides out from 0 to
		// -1400. Both take 0.3 s at y = 210.
		missionTitle.AddComponent<TweenPosition>();
		missionTitle.GetComponent<TweenPosition>().from = new Vector3(1400.0f, 210.0f, 0.0f);
		missionTitle.GetComponent<TweenPosition>().to = new Vector3(0.0f, 210.0f, 0.0f);
		missionTitle.GetComponent<TweenPosition>().duration = 0.3f;
		
		mainTitle.AddComponent<TweenPosition>();
		mainTitle.GetComponent<TweenPosition>().from = new Vector3(0.0f, 210.0f, 0.0f);
		mainTitle.GetComponent<TweenPosition>().to = new Vector3(-1400.0f, 210.0f, 0.0f);
		mainTitle.GetComponent<TweenPosition>().duration = 0.3f;
		
		// The play button moves right to x = 685 and fades from 1 to 0 over 0.3 s. The other four
		// buttons take 0.15 s, so every button is gone by the time the 0.3 s wait ends.
		menu_playBut.AddComponent<TweenPosition>();
		menu_playBut.AddComponent<TweenAlpha>();
		menu_playBut.GetComponent<TweenPosition>().from = new Vector3(0.0f, -135.0f, 0.0f);
		menu_playBut.GetComponent<TweenPosition>().to = new Vector3(685.0f, -135.0f, 0.0f);
		menu_playBut.GetComponent<TweenPosition>().duration = 0.3f;
		menu_playBut.GetComponent<TweenAlpha>().from = 1.0f;
		menu_playBut.GetComponent<TweenAlpha>().to = 0.0f;
		menu_playBut.GetComponent<TweenAlpha>().duration = 0.3f;
		
		menu_moreBut.AddComponent<TweenPosition>();
		menu_moreBut.AddComponent<TweenAlpha>();
		menu_moreBut.GetComponent<TweenPosition>().from = new Vector3(-300.0f, -50.0f, 0.0f);
		menu_moreBut.GetComponent<TweenPosition>().to = new Vector3(-685.0f, -50.0f, 0.0f);
		menu_moreBut.GetComponent<TweenPosition>().duration = 0.15f;
		menu_moreBut.GetComponent<TweenAlpha>().from = 1.0f;
		menu_moreBut.GetComponent<TweenAlpha>().to = 0.0f;
		menu_moreBut.GetComponent<TweenAlpha>().duration = 0.15f;

		menu_soundBut.AddComponent<TweenPosition>();
		menu_soundBut.AddComponent<TweenAlpha>();
		menu_soundBut.GetComponent<TweenPosition>().from = new Vector3(300.0f, -50.0f, 0.0f);
		menu_soundBut.GetComponent<TweenPosition>().to = new Vector3(685.0f, -50.0f, 0.0f);
		menu_soundBut.GetComponent<TweenPosition>().duration = 0.15f;
		menu_soundBut.GetComponent<TweenAlpha>().from = 1.0f;
		menu_soundBut.GetComponent<TweenAlpha>().to = 0.0f;
		menu_soundBut.GetComponent<TweenAlpha>().duration = 0.15f;

		menu_exitBut.AddComponent<TweenPosition>();
		menu_exitBut.AddComponent<TweenAlpha>();
		menu_exitBut.GetComponent<TweenPosition>().from = new Vector3(-275.0f, -140.0f, 0.0f);
		menu_exitBut.GetComponent<TweenPosition>().to = new Vector3(-685.0f, -140.0f, 0.0f);
		menu_exitBut.GetComponent<TweenPosition>().duration = 0.15f;
		menu_exitBut.GetComponent<TweenAlpha>().from = 1.0f;
		menu_exitBut.GetComponent<TweenAlpha>().to = 0.0f;
		menu_exitBut.GetComponent<TweenAlpha>().duration = 0.15f;
		
		menu_musicBut.AddComponent<TweenPosition>();
		menu_musicBut.AddComponent<TweenAlpha>();
		menu_musicBut.GetComponent<TweenPosition>().from = new Vector3(275.0f, -140.0f, 0.0f);
		menu_musicBut.GetComponent<TweenPosition>().to = new Vector3(685.0f, -140.0f, 0.0f);
		menu_musicBut.GetComponent<TweenPosition>().duration = 0.15f;
		menu_musicBut.GetComponent<TweenAlpha>().from = 1.0f;
		menu_musicBut.GetComponent<TweenAlpha>().to = 0.0f;
		menu_musicBut.GetComponent<TweenAlpha>().duration = 0.15f;
		
		// Matches the longest tween (0.3 s), so the menu panel is deactivated only after its
		// buttons have left the screen.
		yield return new WaitForSeconds(0.3f);
		
		// Activates the mission panel first, then fades it from 0 to 1 over 0.5 s. Its earlier
		// TweenAlpha was destroyed at the top, so this new tween is the only one driving its
		// alpha.
		menu_panel.SetActive(false);
		mission_panel.SetActive(true);
		mission_panel.AddComponent<TweenAlpha>();
		mission_panel.GetComponent<TweenAlpha>().from = 0.0f;
		mission_panel.GetComponent<TweenAlpha>().to = 1.0f;
		mission_panel.GetComponent<TweenAlpha>().duration = 0.5f;
	}
	
	/// <summary>
	/// Reverses OnPlayButtonPressed: it returns from mission select to the main menu.
	/// </summary>
	public void OnBackButtonPressed()
	{
		StartCoroutine(OnMissionBackAction());
	}
	
	/// <summary>
	/// Clears the same set of tweens as OnPlayAction, so a press during the forward transition
	/// cancels it cleanly.
	/// </summary>
	IEnumerator OnMissionBackAction()
	{
		if(mainTitle.GetComponent<TweenPosition>() != null)
		{
			Destroy(mainTitle.GetComponent<TweenPosition>());
		}
		if(missionTitle.GetComponent<TweenPosition>() != null)
		{
			Destroy(missionTitle.GetComponent<TweenPosition>());
		}
		if(menu_playBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_playBut.GetComponent<TweenPosition>());
		}
		if(menu_playBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_playBut.GetComponent<TweenAlpha>());
		}
		if(menu_musicBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_musicBut.GetComponent<TweenPosition>());
		}
		if(menu_musicBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_musicBut.GetComponent<TweenAlpha>());
		}
		if(menu_moreBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_moreBut.GetComponent<TweenPosition>());
		}
		if(menu_moreBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_moreBut.GetComponent<TweenAlpha>());
		}
		if(menu_exitBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_exitBut.GetComponent<TweenPosition>());
		}
		if(menu_exitBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_exitBut.GetComponent<TweenAlpha>());
		}
		if(menu_soundBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_soundBut.GetComponent<TweenPosition>());
		}
		if(menu_soundBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_soundBut.GetComponent<TweenAlpha>());
		}
		if(mission_panel.GetComponent<TweenAlpha>() != null)
		{
			Destroy(mission_panel.GetComponent<TweenAlpha>());
		}
		
		yield return new WaitForEndOfFrame();
		// Here the titles travel ±1000 units rather than the ±1400 used by OnPlayAction. The
		// mission title exits to the right while the main title comes back from the left.
		missionTitle.AddComponent<TweenPosition>();
		missionTitle.GetComponent<TweenPosition>().from = new Vector3(0.0f, 210.0f, 0.0f);
		missionTitle.GetComponent<TweenPosition>().to = new Vector3(1000.0f, 210.0f, 0.0f);
		missionTitle.GetComponent<TweenPosition>().duration = 0.3f;
		
		mainTitle.AddComponent<TweenPosition>();
		mainTitle.GetComponent<TweenPosition>().from = new Vector3(-1000.0f, 210.0f, 0.0f);
		mainTitle.GetComponent<TweenPosition>().to = new Vector3(0.0f, 210.0f, 0.0f);
		mainTitle.GetComponent<TweenPosition>().duration = 0.3f;
		
		// Fades the mission panel out over 0.3 s. The panel stays active until the wait below
		// ends.
		mission_panel.AddComponent<TweenAlpha>();
		mission_panel.GetComponent<TweenAlpha>().from = 1.0f;
		mission_panel.GetComponent<TweenAlpha>().to = 0.0f;
		mission_panel.GetComponent<TweenAlpha>().duration = 0.3f;
		
		// Waits for the 0.3 s fade and title slide to finish before the mission panel is
		// deactivated and the menu panel is reactivated.
		yield return new WaitForSeconds(0.3f);
		
		mission_panel.SetActive(false);
		menu_panel.SetActive(true);
		// Reactivating the menu panel comes before the button tweens are added, so the buttons
		// animate on a visible panel. The play button returns in 0.15 s while the other four take
		// 0.3 s, the reverse of the timings used when they left.
		menu_playBut.AddComponent<TweenPosition>();
		menu_playBut.AddComponent<TweenAlpha>();
		menu_playBut.GetComponent<TweenPosition>().from = new Vector3(685.0f, -135.0f, 0.0f);
		menu_playBut.GetComponent<TweenPosition>().to = new Vector3(0.0f, -135.0f, 0.0f);
		menu_playBut.GetComponent<TweenPosition>().duration = 0.15f;
		menu_playBut.GetComponent<TweenAlpha>().from = 0.0f;
		menu_playBut.GetComponent<TweenAlpha>().to = 1.0f;
		menu_playBut.GetComponent<TweenAlpha>().duration = 0.15f;
		
		menu_moreBut.AddComponent<TweenPosition>();
		menu_moreBut.AddComponent<TweenAlpha>();
		menu_moreBut.GetComponent<TweenPosition>().from = new Vector3(-685.0f, -50.0f, 0.0f);
		menu_moreBut.GetComponent<TweenPosition>().to = new Vector3(-300.0f, -50.0f, 0.0f);
		menu_moreBut.GetComponent<TweenPosition>().duration = 0.3f;
		menu_moreBut.GetComponent<TweenAlpha>().from = 0.0f;
		menu_moreBut.GetComponent<TweenAlpha>().to = 1.0f;
		menu_moreBut.GetComponent<TweenAlpha>().duration = 0.3f;
	
		menu_soundBut.AddComponent<TweenPosition>();
		menu_soundBut.AddComponent<TweenAlpha>();
		menu_soundBut.GetComponent<TweenPosition>().from = new Vector3(685.0f, -50.0f, 0.0f);
		menu_soundBut.GetComponent<TweenPosition>().to = new Vector3(300.0f, -50.0f, 0.0f);
		menu_soundBut.GetComponent<TweenPosition>().duration = 0.3f;
		menu_soundBut.GetComponent<TweenAlpha>().from = 0.0f;
		menu_soundBut.GetComponent<TweenAlpha>().to = 1.0f;
		menu_soundBut.GetComponent<TweenAlpha>().duration = 0.3f;
		
		menu_exitBut.AddComponent<TweenPosition>();
		menu_exitBut.AddComponent<TweenAlpha>();
		menu_exitBut.GetComponent<TweenPosition>().from = new Vector3(-685.0f, -140.0f, 0.0f);
		menu_exitBut.GetComponent<TweenPosition>().to = new Vector3(-275.0f, -140.0f, 0.0f);
		menu_exitBut.GetComponent<TweenPosition>().duration = 0.3f;
		menu_exitBut.GetComponent<TweenAlpha>().from = 0.0f;
		menu_exitBut.GetComponent<TweenAlpha>().to = 1.0f;
		menu_exitBut.GetComponent<TweenAlpha>().duration = 0.3f;
		
		menu_musicBut.AddComponent<TweenPosition>();
		menu_musicBut.AddComponent<TweenAlpha>();
		menu_musicBut.GetComponent<TweenPosition>().from = new Vector3(685.0f, -140.0f, 0.0f);
		menu_musicBut.GetComponent<TweenPosition>().to = new Vector3(275.0f, -140.0f, 0.0f);
		menu_musicBut.GetComponent<TweenPosition>().duration = 0.3f;
		menu_musicBut.GetComponent<TweenAlpha>().from = 0.0f;
		menu_musicBut.GetComponent<TweenAlpha>().to = 1.0f;
		menu_musicBut.GetComponent<TweenAlpha>().duration = 0.3f;
	}
	
	/// <summary>
	/// Backs out of the exit prompt to the main menu.
	/// </summary>
	public void OnNoExitButtonPressed()
	{
		StartCoroutine(NoExitAction());
	}
	
	IEnumerator NoExitAction()
	{
		if(menu_playBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_playBut.GetComponent<TweenPosition>());
		}
		if(menu_playBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_playBut.GetComponent<TweenAlpha>());
		}
		if(menu_musicBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_musicBut.GetComponent<TweenPosition>());
		}
		if(menu_musicBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_musicBut.GetComponent<TweenAlpha>());
		}
		if(menu_moreBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_moreBut.GetComponent<TweenPosition>());
		}
		if(menu_moreBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_moreBut.GetComponent<TweenAlpha>());
		}
		if(menu_exitBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_exitBut.GetComponent<TweenPosition>());
		}
		if(menu_exitBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_exitBut.GetComponent<TweenAlpha>());
		}
		if(menu_soundBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_soundBut.GetComponent<TweenPosition>());
		}
		if(menu_soundBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_soundBut.GetComponent<TweenAlpha>());
		}		
		// Besides the menu buttons, this also clears fades on the exit panel and the outline,
		// since both are re-tweened below.
		if(exit_panel.GetComponent<TweenAlpha>() != null)
		{
			Destroy(exit_panel.GetComponent<TweenAlpha>());
		}
		if(outline.GetComponent<TweenAlpha>() != null)
		{
			Destroy(outline.GetComponent<TweenAlpha>());
		}
		
		yield return new WaitForEndOfFrame();
		// The exit panel is only faded from 1 to 0. It is never deactivated here, so it stays
		// active at alpha 0. There is no wait before the menu comes back, so the buttons slide in
		// while the panel fades.
		exit_panel.AddComponent<TweenAlpha>();
		exit_panel.GetComponent<TweenAlpha>().from = 1.0f;
		exit_panel.GetComponent<TweenAlpha>().to = 0.0f;
		exit_panel.GetComponent<TweenAlpha>().duration = 0.3f;
		
		outline.AddComponent<TweenAlpha>();
		outline.GetComponent<TweenAlpha>().from = 0.0f;
		outline.GetComponent<TweenAlpha>().to = 1.0f;
		outline.GetComponent<TweenAlpha>().duration = 0.3f;
		
		// menu_panel is normally still active, because ExitAction never deactivates it. Setting it
		// active again is harmless and covers the case where it was off.
		menu_panel.SetActive(true);
		menu_playBut.AddComponent<TweenPosition>();
		menu_playBut.AddComponent<TweenAlpha>();
		menu_playBut.GetComponent<TweenPosition>().from = new Vector3(685.0f, -135.0f, 0.0f);
		menu_playBut.GetComponent<TweenPosition>().to = new Vector3(0.0f, -135.0f, 0.0f);
		menu_playBut.GetComponent<TweenPosition>().duration = 0.15f;
		menu_playBut.GetComponent<TweenAlpha>().from = 0.0f;
		menu_playBut.GetComponent<TweenAlpha>().to = 1.0f;
		menu_playBut.GetComponent<TweenAlpha>().duration = 0.15f;
		
		menu_moreBut.AddComponent<TweenPosition>();
		menu_moreBut.AddComponent<TweenAlpha>();
		menu_moreBut.GetComponent<TweenPosition>().from = new Vector3(-685.0f, -50.0f, 0.0f);
		menu_moreBut.GetComponent<TweenPosition>().to = new Vector3(-300.0f, -50.0f, 0.0f);
		menu_moreBut.GetComponent<TweenPosition>().duration = 0.3f;
		menu_moreBut.GetComponent<TweenAlpha>().from = 0.0f;
		menu_moreBut.GetComponent<TweenAlpha>().to = 1.0f;
		menu_moreBut.GetComponent<TweenAlpha>().duration = 0.3f;

		menu_soundBut.AddComponent<TweenPosition>();
		menu_soundBut.AddComponent<TweenAlpha>();
		menu_soundBut.GetComponent<TweenPosition>().from = new Vector3(685.0f, -50.0f, 0.0f);
		menu_soundBut.GetComponent<TweenPosition>().to = new Vector3(300.0f, -50.0f, 0.0f);
		menu_soundBut.GetComponent<TweenPosition>().duration = 0.3f;
		menu_soundBut.GetComponent<TweenAlpha>().from = 0.0f;
		menu_soundBut.GetComponent<TweenAlpha>().to = 1.0f;
		menu_soundBut.GetComponent<TweenAlpha>().duration = 0.3f;

		menu_exitBut.AddComponent<TweenPosition>();
		menu_exitBut.AddComponent<TweenAlpha>();
		menu_exitBut.GetComponent<TweenPosition>().from = new Vector3(-685.0f, -140.0f, 0.0f);
		menu_exitBut.GetComponent<TweenPosition>().to = new Vector3(-275.0f, -140.0f, 0.0f);
		menu_exitBut.GetComponent<TweenPosition>().duration = 0.3f;
		menu_exitBut.GetComponent<TweenAlpha>().from = 0.0f;
		menu_exitBut.GetComponent<TweenAlpha>().to = 1.0f;
		menu_exitBut.GetComponent<TweenAlpha>().duration = 0.3f;
		
		menu_musicBut.AddComponent<TweenPosition>();
		menu_musicBut.AddComponent<TweenAlpha>();
		menu_musicBut.GetComponent<TweenPosition>().from = new Vector3(685.0f, -140.0f, 0.0f);
		menu_musicBut.GetComponent<TweenPosition>().to = new Vector3(275.0f, -140.0f, 0.0f);
		menu_musicBut.GetComponent<TweenPosition>().duration = 0.3f;
		menu_musicBut.GetComponent<TweenAlpha>().from = 0.0f;
		menu_musicBut.GetComponent<TweenAlpha>().to = 1.0f;
		menu_musicBut.GetComponent<TweenAlpha>().duration = 0.3f;
	}
	
	/// <summary>
	/// Shows the exit prompt over the menu.
	/// </summary>
	public void OnExitButtonPressed()
	{
		StartCoroutine(ExitAction());
	}
	
	/// <summary>
	/// Unlike OnPlayAction, this never waits after the tweens and never deactivates menu_panel. The
	/// buttons simply end off screen at alpha 0 while the exit panel fades in over them.
	/// </summary>
	IEnumerator ExitAction()
	{
		if(menu_playBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_playBut.GetComponent<TweenPosition>());
		}
		if(menu_playBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_playBut.GetComponent<TweenAlpha>());
		}
		if(menu_musicBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_musicBut.GetComponent<TweenPosition>());
		}
		if(menu_musicBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_musicBut.GetComponent<TweenAlpha>());
		}
		if(menu_moreBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_moreBut.GetComponent<TweenPosition>());
		}
		if(menu_moreBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_moreBut.GetComponent<TweenAlpha>());
		}
		if(menu_exitBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_exitBut.GetComponent<TweenPosition>());
		}
		if(menu_exitBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_exitBut.GetComponent<TweenAlpha>());
		}
		if(menu_soundBut.GetComponent<TweenPosition>() != null)
		{
			Destroy(menu_soundBut.GetComponent<TweenPosition>());
		}
		if(menu_soundBut.GetComponent<TweenAlpha>() != null)
		{
			Destroy(menu_soundBut.GetComponent<TweenAlpha>());
		}
		if(mission_panel.GetComponent<TweenAlpha>() != null)
		{
			Destroy(mission_panel.GetComponent<TweenAlpha>());
		}
		if(exit_panel.GetComponent<TweenAlpha>() != null)
		{
			Destroy(exit_panel.GetComponent<TweenAlpha>());
		}
		if(outline.GetComponent<TweenAlpha>() != null)
		{
			Destroy(outline.GetComponent<TweenAlpha>());
		}
		
		yield return new WaitForEndOfFrame();
		// The outline fades out over 0.3 s. The buttons move to x = ±685: the play button takes
		// 0.3 s and the other four take 0.15 s, matching the timings in OnPlayAction.
		outline.AddComponent<TweenAlpha>();
		outline.GetComponent<TweenAlpha>().from = 1.0f;
		outline.GetComponent<TweenAlpha>().to = 0.0f;
		outline.GetComponent<TweenAlpha>().duration = 0.3f;
		
		menu_playBut.AddComponent<TweenPosition>();
		menu_playBut.AddComponent<TweenAlpha>();
		menu_playBut.GetComponent<TweenPosition>().from = new Vector3(0.0f, -135.0f, 0.0f);
		menu_playBut.GetComponent<TweenPosition>().to = new Vector3(685.0f, -135.0f, 0.0f);
		menu_playBut.GetComponent<TweenPosition>().duration = 0.3f;
		menu_playBut.GetComponent<TweenAlpha>().from = 1.0f;
		menu_playBut.GetComponent<TweenAlpha>().to = 0.0f;
		menu_playBut.GetComponent<TweenAlpha>().duration = 0.3f;
		
		menu_moreBut.AddComponent<TweenPosition>();
		menu_moreBut.AddComponent<TweenAlpha>();
		menu_moreBut.GetComponent<TweenPosition>().from = new Vector3(-300.0f, -50.0f, 0.0f);
		menu_moreBut.GetComponent<TweenPosition>().to = new Vector3(-685.0f, -50.0f, 0.0f);
		menu_moreBut.GetComponent<TweenPosition>().duration = 0.15f;
		menu_moreBut.GetComponent<TweenAlpha>().from = 1.0f;
		menu_moreBut.GetComponent<TweenAlpha>().to = 0.0f;
		menu_moreBut.GetComponent<TweenAlpha>().duration = 0.15f;

		menu_soundBut.AddComponent<TweenPosition>();
		menu_soundBut.AddComponent<TweenAlpha>();
		menu_soundBut.GetComponent<TweenPosition>().from = new Vector3(300.0f, -50.0f, 0.0f);
		menu_soundBut.GetComponent<TweenPosition>().to = new Vector3(685.0f, -50.0f, 0.0f);
		menu_soundBut.GetComponent<TweenPosition>().duration = 0.15f;
		menu_soundBut.GetComponent<TweenAlpha>().from = 1.0f;
		menu_soundBut.GetComponent<TweenAlpha>().to = 0.0f;
		menu_soundBut.GetComponent<TweenAlpha>().duration = 0.15f;

		menu_exitBut.AddComponent<TweenPosition>();
		menu_exitBut.AddComponent<TweenAlpha>();
		menu_exitBut.GetComponent<TweenPosition>().from = new Vector3(-275.0f, -140.0f, 0.0f);
		menu_exitBut.GetComponent<TweenPosition>().to = new Vector3(-685.0f, -140.0f, 0.0f);
		menu_exitBut.GetComponent<TweenPosition>().duration = 0.15f;
		menu_exitBut.GetComponent<TweenAlpha>().from = 1.0f;
		menu_exitBut.GetComponent<TweenAlpha>().to = 0.0f;
		menu_exitBut.GetComponent<TweenAlpha>().duration = 0.15f;
		
		menu_musicBut.AddComponent<TweenPosition>();
		menu_musicBut.AddComponent<TweenAlpha>();
		menu_musicBut.GetComponent<TweenPosition>().from = new Vector3(275.0f, -140.0f, 0.0f);
		menu_musicBut.GetComponent<TweenPosition>().to = new Vector3(685.0f, -140.0f, 0.0f);
		menu_musicBut.GetComponent<TweenPosition>().duration = 0.15f;
		menu_musicBut.GetComponent<TweenAlpha>().from = 1.0f;
		menu_musicBut.GetComponent<TweenAlpha>().to = 0.0f;
		menu_musicBut.GetComponent<TweenAlpha>().duration = 0.15f;
		
		// Activated before its fade is set up, so the exit panel becomes visible from alpha 0 to 1
		// over 0.3 s.
		exit_panel.SetActive(true);
		exit_panel.AddComponent<TweenAlpha>();
		exit_panel.GetComponent<TweenAlpha>().from = 0.0f;
		exit_panel.GetComponent<TweenAlpha>().to = 1.0f;
		exit_panel.GetComponent<TweenAlpha>().duration = 0.3f;
	}
	
	public void OnYesExitButtonPressed()
	{
		// Application.Quit has no effect when running inside the Unity Editor.
		Application.Quit();
	}
	
	/// <summary>
	/// Score and currentLevel are written before the lock check. A press on a locked mission
	/// returns early but still leaves score at 0 and currentLevel set to this stage.
	/// </summary>
	public void OnMissionOne()
	{
		GlobalInfo.MainGameInfo.score = 0;
		GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.FirstStage;
		// The stage enum's integer value is compared to maxLevelIndex. The briefing opens only
		// when the stage's value is not greater than the unlocked index.
		if((int)GlobalInfo.MainGameInfo.currentLevel > GlobalInfo.MainGameInfo.maxLevelIndex)
		{
			return;
		}
		
		// Shows briefing 0 and hides the other four. With fewer than five entries in
		// mission_brief, this loop throws IndexOutOfRangeException.
		for(int i=0; i<5; i++)
		{
			if(i != 0)
			{
				mission_brief[i].SetActive(false);
			}
			else
			{
				mission_brief[i].SetActive(true);
			}
		}
		
		StartCoroutine(BriefAction());
	}
	
	/// <summary>
	/// Same flow as OnMissionOne, for SecondStage and briefing index 1.
	/// </summary>
	public void OnMissionTwo()
	{
		GlobalInfo.MainGameInfo.score = 0;
		GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.SecondStage;
		if((int)GlobalInfo.MainGameInfo.currentLevel > GlobalInfo.MainGameInfo.maxLevelIndex)
		{
			return;
		}
		
		for(int i=0; i<5; i++)
		{
			if(i != 1)
			{
				mission_brief[i].SetActive(false);
			}
			else
			{
				mission_brief[i].SetActive(true);
			}
		}
		
		StartCoroutine(BriefAction());
	}
	
	/// <summary>
	/// Same flow as OnMissionOne, for ThirdStage and briefing index 2.
	/// </summary>
	public void OnMissionThree()
	{
		GlobalInfo.MainGameInfo.score = 0;
		GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.ThirdStage;
		if((int)GlobalInfo.MainGameInfo.currentLevel > GlobalInfo.MainGameInfo.maxLevelIndex)
		{
			return;
		}
		
		for(int i=0; i<5; i++)
		{
			if(i != 2)
			{
				mission_brief[i].SetActive(false);
			}
			else
			{
				mission_brief[i].SetActive(true);
			}
		}
		
		StartCoroutine(BriefAction());
	}
	
	/// <summary>
	/// Same flow as OnMissionOne, for ForthStage and briefing index 3.
	/// </summary>
	public void OnMissionFour()
	{
		GlobalInfo.MainGameInfo.score = 0;
		GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.ForthStage;
		if((int)GlobalInfo.MainGameInfo.currentLevel > GlobalInfo.MainGameInfo.maxLevelIndex)
		{
			return;
		}
		
		for(int i=0; i<5; i++)
		{
			if(i != 3)
			{
				mission_brief[i].SetActive(false);
			}
			else
			{
				mission_brief[i].SetActive(true);
			}
		}
		
		StartCoroutine(BriefAction());
	}
	
	/// <summary>
	/// Same flow as OnMissionOne, for FifthStage and briefing index 4.
	/// </summary>
	public void OnMissionFive()
	{
		GlobalInfo.MainGameInfo.score = 0;
		GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.FifthStage;
		if((int)GlobalInfo.MainGameInfo.currentLevel > GlobalInfo.MainGameInfo.maxLevelIndex)
		{
			return;
		}
		
		for(int i=0; i<5; i++)
		{
			if(i != 4)
			{
				mission_brief[i].SetActive(false);
			}
			else
			{
				mission_brief[i].SetActive(true);
			}
		}
		
		StartCoroutine(BriefAction());
	}
	
	/// <summary>
	/// Moves from mission select to the briefing chosen by the calling handler. The mission panel
	/// and outline fade to 0 but stay active, while brief_panel is activated and faded in.
	/// </summary>
	IEnumerator BriefAction()
	{
		if(missionTitle.GetComponent<TweenPosition>() != null)
		{
			Destroy(missionTitle.GetComponent<TweenPosition>());
		}
		if(briefTitle.GetComponent<TweenPosition>() != null)
		{
			Destroy(briefTitle.GetComponent<TweenPosition>());
		}
		if(mission_panel.GetComponent<TweenAlpha>() != null)
		{
			Destroy(mission_panel.GetComponent<TweenAlpha>());
		}
		if(brief_panel.GetComponent<TweenAlpha>() != null)
		{
			Destroy(brief_panel.GetComponent<TweenAlpha>());
		}
		if(outline.GetComponent<TweenAlpha>() != null)
		{
			Destroy(outline.GetComponent<TweenAlpha>());
		}
		if(brief_back.GetComponent<TweenAlpha>() != null)
		{
			Destroy(brief_back.GetComponent<TweenAlpha>());
		}
		if(brief_begin.GetComponent<TweenAlpha>() != null)
		{
			Destroy(brief_back.GetComponent<TweenAlpha>());
		}
		if(brief_back.GetComponent<TweenPosition>() != null)
		{
			Destroy(brief_back.GetComponent<TweenPosition>());
		}
		if(brief_begin.GetComponent<TweenPosition>() != null)
		{
			Destroy(brief_begin.GetComponent<TweenPosition>());
		}
		
		// Same end-of-frame wait as the other coroutines, so the tweens added next are the only
		// ones found by GetComponent.
		yield return new WaitForEndOfFrame();
		
		// The mission title leaves to x = -1400 and the brief title arrives from x = 1400. Both
		// take 0.3 s at y = 210.
		missionTitle.AddComponent<TweenPosition>();
		missionTitle.GetComponent<TweenPosition>().from = new Vector3(0.0f, 210.0f, 0.0f);
		missionTitle.GetComponent<TweenPosition>().to = new Vector3(-1400.0f, 210.0f, 0.0f);
		missionTitle.GetComponent<TweenPosition>().duration = 0.3f;
		
		briefTitle.AddComponent<TweenPosition>();
		briefTitle.GetComponent<TweenPosition>().from = new Vector3(1400.0f, 210.0f, 0.0f);
		briefTitle.GetComponent<TweenPosition>().to = new Vector3(0.0f, 210.0f, 0.0f);
		briefTitle.GetComponent<TweenPosition>().duration = 0.3f;
		
		// The two briefing buttons slide in from opposite sides: back from -1000 to -250 at y = 0,
		// and begin from 1000 to 250 at y = -220, each over 0.3 s.
		brief_back.AddComponent<TweenPosition>();
		brief_back.GetComponent<TweenPosition>().from = new Vector3(-1000.0f, 0.0f, 0.0f);
		brief_back.GetComponent<TweenPosition>().to = new Vector3(-250.0f, 0.0f, 0.0f);
		brief_back.GetComponent<TweenPosition>().duration = 0.3f;
		
		brief_begin.AddComponent<TweenPosition>();
		brief_begin.GetComponent<TweenPosition>().from = new Vector3(1000.0f, -220.0f, 0.0f);
		brief_begin.GetComponent<TweenPosition>().to = new Vector3(250.0f, -220.0f, 0.0f);
		brief_begin.GetComponent<TweenPosition>().duration = 0.3f;
		
		outline.AddComponent<TweenAlpha>();
		outline.GetComponent<TweenAlpha>().from = 1.0f;
		outline.GetComponent<TweenAlpha>().to = 0.0f;
		outline.GetComponent<TweenAlpha>().duration = 0.3f;
		
		// Only fades mission_panel to alpha 0. Its buttons stay active underneath the briefing.
		mission_panel.AddComponent<TweenAlpha>();
		mission_panel.GetComponent<TweenAlpha>().from = 1.0f;
		mission_panel.GetComponent<TweenAlpha>().to = 0.0f;
		mission_panel.GetComponent<TweenAlpha>().duration = 0.3f;
		
		brief_panel.SetActive(true);
		brief_panel.AddComponent<TweenAlpha>();
		brief_panel.GetComponent<TweenAlpha>().from = 0.0f;
		brief_panel.GetComponent<TweenAlpha>().to = 1.0f;
		brief_panel.GetComponent<TweenAlpha>().duration = 0.3f;
	}
	
	public void OnBriefBackButtonPressed()
	{
		StartCoroutine(BriefBackAction());
	}
	
	/// <summary>
	/// Reverses BriefAction, returning from the briefing to mission select without changing the
	/// chosen level or score.
	/// </summary>
	IEnumerator BriefBackAction()
	{
		if(brief_panel.GetComponent<TweenAlpha>() != null)
		{
			Destroy(brief_panel.GetComponent<TweenAlpha>());
		}
		if(mission_panel.GetComponent<TweenAlpha>() != null)
		{
			Destroy(mission_panel.GetComponent<TweenAlpha>());
		}
		if(outline.GetComponent<TweenAlpha>() != null)
		{
			Destroy(outline.GetComponent<TweenAlpha>());
		}
		if(brief_back.GetComponent<TweenAlpha>() != null)
		{
			Destroy(brief_back.GetComponent<TweenAlpha>());
		}
		if(brief_begin.GetComponent<TweenAlpha>() != null)
		{
			Destroy(brief_back.GetComponent<TweenAlpha>());
		}
		if(brief_back.GetComponent<TweenPosition>() != null)
		{
			Destroy(brief_back.GetComponent<TweenPosition>());
		}
		if(brief_begin.GetComponent<TweenPosition>() != null)
		{
			Destroy(brief_begin.GetComponent<TweenPosition>());
		}
		if(briefTitle.GetComponent<TweenPosition>() != null)
		{
			Destroy(briefTitle.GetComponent<TweenPosition>());
		}
		if(missionTitle.GetComponent<TweenPosition>() != null)
		{
			Destroy(missionTitle.GetComponent<TweenPosition>());
		}
		
		yield return new WaitForEndOfFrame();
		
		// Mirrors BriefAction: the brief title exits to -1400, the mission title returns from
		// 1400, and both briefing buttons slide back out to x = ±1000.
		briefTitle.AddComponent<TweenPosition>();
		briefTitle.GetComponent<TweenPosition>().from = new Vector3(0.0f, 210.0f, 0.0f);
		briefTitle.GetComponent<TweenPosition>().to = new Vector3(-1400.0f, 210.0f, 0.0f);
		briefTitle.GetComponent<TweenPosition>().duration = 0.3f;
		
		missionTitle.AddComponent<TweenPosition>();
		missionTitle.GetComponent<TweenPosition>().from = new Vector3(1400.0f, 210.0f, 0.0f);
		missionTitle.GetComponent<TweenPosition>().to = new Vector3(0.0f, 210.0f, 0.0f);
		missionTitle.GetComponent<TweenPosition>().duration = 0.3f;
		
		brief_back.AddComponent<TweenPosition>();
		brief_back.GetComponent<TweenPosition>().from = new Vector3(-250.0f, 0.0f, 0.0f);
		brief_back.GetComponent<TweenPosition>().to = new Vector3(-1000.0f, 0.0f, 0.0f);
		brief_back.GetComponent<TweenPosition>().duration = 0.3f;
		
		brief_begin.AddComponent<TweenPosition>();
		brief_begin.GetComponent<TweenPosition>().from = new Vector3(250.0f, -220.0f, 0.0f);
		brief_begin.GetComponent<TweenPosition>().to = new Vector3(1000.0f, -220.0f, 0.0f);
		brief_begin.GetComponent<TweenPosition>().duration = 0.3f;
		
		// brief_panel fades from 1 to 0 but is never deactivated, so it stays active at alpha 0.
		brief_panel.AddComponent<TweenAlpha>();
		brief_panel.GetComponent<TweenAlpha>().from = 1.0f;
		brief_panel.GetComponent<TweenAlpha>().to = 0.0f;
		brief_panel.GetComponent<TweenAlpha>().duration = 0.3f;
		
		// mission_panel is normally still active after BriefAction, so this mainly restarts its
		// fade from 0 to 1. The outline fades back in alongside it.
		mission_panel.SetActive(true);
		mission_panel.AddComponent<TweenAlpha>();
		mission_panel.GetComponent<TweenAlpha>().from = 0.0f;
		mission_panel.GetComponent<TweenAlpha>().to = 1.0f;
		mission_panel.GetComponent<TweenAlpha>().duration = 0.3f;
		
		outline.AddComponent<TweenAlpha>();
		outline.GetComponent<TweenAlpha>().from = 0.0f;
		outline.GetComponent<TweenAlpha>().to = 1.0f;
		outline.GetComponent<TweenAlpha>().duration = 0.3f;
	}

	public void OnMoreButtonPressed()
	{
		// Hands a fixed link to the operating system to open outside the game.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.gunshipbattle&hl=en");
	}
	
	/// <summary>
	/// Flips the local flag and the shared flag independently. Update picks up the shared flag on
	/// the next frame and swaps the sound button sprite.
	/// </summary>
	public void OnSoundButtonPressed()
	{
		soundFlag = !soundFlag;
		
		GlobalInfo.MainGameInfo.soundFlag = !GlobalInfo.MainGameInfo.soundFlag;
	}
	
	public void OnMusicButtonPressed()
	{
		// Toggling this shared flag is enough. On the next frame Update enables or disables the
		// camera's AudioSource and swaps the music sprite to match.
		GlobalInfo.MainGameInfo.musicFlag = !GlobalInfo.MainGameInfo.musicFlag;
	}
	
	public void OnMainGamePlay()
	{
		// Hides the banner through the playAdbanerC component on the main camera before leaving
		// the scene. Application.LoadLevel(2) then loads the scene at build index 2.
		Camera.main.GetComponent<playAdbanerC>().hideBanner();
		Application.LoadLevel(2);
	}
}
