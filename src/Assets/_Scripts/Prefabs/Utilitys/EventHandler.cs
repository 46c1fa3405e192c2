/*
 * Runs one level scene from the shared GlobalInfo.MainGameInfo state. Start reads currentLevel,
 * sets that stage's health and ammo, and starts a coroutine. The coroutine activates the stage's
 * enemy root, shows a mission label and later activates reinforcements. Each frame, Update checks
 * for game over, refreshes the enemy progress slider and ammo labels, and moves currentLevel on to
 * the next stage once the current stage's root has no children. Button handlers for pause, resume,
 * exit, replay, menu, next level, mission brief and coming soon set pauseFlag, Time.timeScale, the
 * audio volume, input objects and jflag, and fade panels by replacing their TweenAlpha component.
 */
using System.Collections;
using UnityEngine;

public class EventHandler : MonoBehaviour
{
    /// <summary>
    /// Set to true by every stage-clear branch in Update and cleared only by OnMissionBriefAction.
    /// OnReplayButtonPressed reads it: when true, currentLevel has already moved past the stage
    /// being played, so replay steps back one stage.
    /// </summary>
    private bool levelUpFlag;

    public GoogleAnalyticsV3 googleAnalytics;
	public GameObject sceneGUIHandler;
	public GameObject touchController;
	public GameObject pauseMenu;
	public GameObject exitSelectMenu;
	public GameObject mainBase;
	public GameObject mouseController;

    /// <summary>
    /// Latches the first game-over detection in Update. The health or ammo condition stays true on
    /// later frames, and this flag keeps LoadScoreScene from starting again each frame.
    /// </summary>
    public bool gameOverFlag;
	public GameObject gameOverLabel;
	public GameObject enemyProgressBar;
	
	/// <summary>
	/// Each stage has an origin object and an array of reinforcement objects. Update treats the
	/// origin's child count as the stage's progress, and a count of zero clears the stage. The
	/// level coroutines activate the reinforcements after a delay.
	/// </summary>
	public GameObject firstStage_Origin;
	public GameObject[] firstStage_reinforcement;
    public GameObject secondStage_Origin;
    public GameObject[] secondStage_reinforcement;
    public GameObject thirdStage_Origin;
    public GameObject[] thirdStage_reinforcement;
    public GameObject forthStage_Origin;
    public GameObject[] forthStage_reinforcement;
    public GameObject fifthStage_Origin;
    public GameObject[] fifthStage_reinforcement;


    public GameObject pause_menu;
    public GameObject pause_reply;
    public GameObject pause_resume;

    public GameObject resumeBut;
    public GameObject exitBut;

    public GameObject mission_1;
    public GameObject mission_2;
    public GameObject mission_3;
    public GameObject mission_4;
    public GameObject mission_5;

    public GameObject gtgLabel;
    public GameObject gtaLabel;
    public GameObject levelClear;
    public GameObject levelFail;
    public GameObject comingSoon;

    

    public GameObject mainPlayer;

    /// <summary>
    /// NextLevelAction indexes this array from 1 to 4 for the second to fifth stages, so it needs
    /// at least five entries. Entry 0 is only ever hidden here.
    /// </summary>
    public GameObject[] mission_brief_sprite;
    public GameObject mission_brief;

	/// <summary>
	/// Resets the per-scene flags before any level coroutine runs. This includes firstStateFlag and
	/// pauseFlag on the shared MainGameInfo, so no paused or level-up state from an earlier scene
	/// carries into this one.
	/// </summary>
	void Start()
    {
        GlobalInfo.MainGameInfo.firstStateFlag = false;
        levelUpFlag = false;
        GlobalInfo.MainGameInfo.pauseFlag = false;
        gameOverFlag = false;

        // The volume follows soundFlag: 1 when sound is on and 0 when it is off. The same check
        // runs again wherever play resumes after a mute.
        if (GlobalInfo.MainGameInfo.soundFlag)
        {
            AudioListener.volume = 1.0f;
        }
        else
        {
            AudioListener.volume = 0.0f;
        }

        // Each case logs a screen and sets the stage's starting health and ammo caps, then starts
        // its coroutine. Only the first stage has its own spawn coroutine. The second to fifth
        // stages go through OnNextLevel, which sets the same three values again before spawning.
        // For SixthStage no case matches, so no coroutine starts.
        switch (GlobalInfo.MainGameInfo.currentLevel)
        {
            case GlobalInfo.GameLevel.FirstStage:
                googleAnalytics.LogScreen("NWCFirstMission");               

                GlobalInfo.MainGameInfo.health = 200;
                GlobalInfo.MainGameInfo.maxGTAAmmo = 20;
                GlobalInfo.MainGameInfo.maxGTGAmmo = 500;
                
                StartCoroutine(FirstLevel());
                break;

            case GlobalInfo.GameLevel.SecondStage:
                googleAnalytics.LogScreen("NWCSecondMission");
                GlobalInfo.MainGameInfo.health = 300;
                GlobalInfo.MainGameInfo.maxGTAAmmo = 20;
                GlobalInfo.MainGameInfo.maxGTGAmmo = 500;
                
                StartCoroutine(SecondLevel());
                break;

            case GlobalInfo.GameLevel.ThirdStage:
                googleAnalytics.LogScreen("NWCThirdMission");
                GlobalInfo.MainGameInfo.health = 400;
                GlobalInfo.MainGameInfo.maxGTAAmmo = 30;
                GlobalInfo.MainGameInfo.maxGTGAmmo = 700;
                
                StartCoroutine(ThirdLevel());
                break;

            case GlobalInfo.GameLevel.ForthStage:
                googleAnalytics.LogScreen("NWCForthMission");
                GlobalInfo.MainGameInfo.health = 400;
                GlobalInfo.MainGameInfo.maxGTAAmmo = 40;
                GlobalInfo.MainGameInfo.maxGTGAmmo = 700;
                StartCoroutine(ForthLevel());
                break;

            case GlobalInfo.GameLevel.FifthStage:
                googleAnalytics.LogScreen("NWCFifthMission");
                GlobalInfo.MainGameInfo.health = 400;
                GlobalInfo.MainGameInfo.maxGTAAmmo = 40;
                GlobalInfo.MainGameInfo.maxGTGAmmo = 1000;
                StartCoroutine(FifthLevel());
                break;
        }
    }
    /// <summary>
    /// Answers no on the exit dialog. It undoes what OnExitButtonPressed set: jflag, the mouse
    /// controller, pauseFlag, time scale and volume. Time scale must be back at 1 before NoAction
    /// runs, because its WaitForSeconds counts scaled time and would never finish at 0.
    /// </summary>
    public void OnNoExitLevel()
    {
        Camera.main.GetComponent<AdmobGwangGo>().jflag = false;
        mouseController.SetActive(true);

        GlobalInfo.MainGameInfo.pauseFlag = false;
        Time.timeScale = 1.0f;
        if (GlobalInfo.MainGameInfo.soundFlag)
        {
            AudioListener.volume = 1.0f;
        }
        else
        {
            AudioListener.volume = 0.0f;
        }

        StartCoroutine(NoAction());
    }

    IEnumerator NoAction()
    {
        // Unity's Destroy only takes effect at the end of the frame. The old tween is therefore
        // removed, and the coroutine waits for the end of the frame before adding a fresh one, so
        // GetComponent below finds the new component rather than the old one. Every fade coroutine
        // in this class uses the same remove, wait, add sequence.
        if (exitSelectMenu.GetComponent<TweenAlpha>() != null)
        {
            Destroy(exitSelectMenu.GetComponent<TweenAlpha>());
        }


        yield return new WaitForEndOfFrame();
        touchController.SetActive(true);
        // Touch input and the radar come back at once, while the dialog is still fading out.
        mainPlayer.GetComponent<RadarSystem>().enabled = true;

        exitSelectMenu.AddComponent<TweenAlpha>();

        exitSelectMenu.GetComponent<TweenAlpha>().from = 1.0f;
        exitSelectMenu.GetComponent<TweenAlpha>().to = 0.0f;
        exitSelectMenu.GetComponent<TweenAlpha>().duration = 0.3f;

        // The 0.35 second wait is just longer than the 0.3 second tween. The dialog is deactivated
        // only after it has faded, and the resume and exit buttons become clickable again at the
        // same moment.
        yield return new WaitForSeconds(0.35f);

        exitBut.GetComponent<BoxCollider>().enabled = true;
        resumeBut.GetComponent<BoxCollider>().enabled = true;

        exitSelectMenu.SetActive(false);
        
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when MaxLevel has never been saved. The stored value is
    /// replaced only when it is lower than (int)currentLevel, so an equal or higher saved level is
    /// kept. The application then quits.
    /// </summary>
    public void OnYesExitLevel()
    {
        int tempIndex = PlayerPrefs.GetInt("MaxLevel");

        if (tempIndex < (int)GlobalInfo.MainGameInfo.currentLevel)
        {
            PlayerPrefs.SetInt("MaxLevel", (int)GlobalInfo.MainGameInfo.currentLevel);

            GlobalInfo.MainGameInfo.maxLevelIndex = (int)GlobalInfo.MainGameInfo.currentLevel;
        }


        Application.Quit();
    }

    /// <summary>
    /// Pauses the game. It mutes sound, disables the resume and exit colliders so they cannot be
    /// pressed again mid-transition, sets pauseFlag and freezes time before the pause menu fades
    /// in.
    /// </summary>
    public void OnEscapeState()
    {
        AudioListener.volume = 0.0f;

        resumeBut.GetComponent<BoxCollider>().enabled = false;
        exitBut.GetComponent<BoxCollider>().enabled = false;

        Camera.main.GetComponent<AdmobGwangGo>().jflag = true;

        GlobalInfo.MainGameInfo.pauseFlag = true;
        Time.timeScale = 0.0f;
        mouseController.SetActive(false);

        StartCoroutine(PauseAction());
    }

    IEnumerator PauseAction()
    {
        touchController.SetActive(false);
        mainPlayer.GetComponent<RadarSystem>().enabled = false;

        if (pauseMenu.GetComponent<TweenAlpha>() != null)
        {
            Destroy(pauseMenu.GetComponent<TweenAlpha>());
        }

        // PauseAction waits only for the end of the frame, which still completes when
        // Time.timeScale is 0. A WaitForSeconds here would never finish while paused.
        yield return new WaitForEndOfFrame();
        pauseMenu.SetActive(true);

        pauseMenu.AddComponent<TweenAlpha>();

        pauseMenu.GetComponent<TweenAlpha>().from = 0.0f;
        pauseMenu.GetComponent<TweenAlpha>().to = 1.0f;
        pauseMenu.GetComponent<TweenAlpha>().duration = 0.3f;
    }

    /// <summary>
    /// Opens the exit confirmation with the same pause setup as OnEscapeState, but ExitAction shows
    /// exitSelectMenu instead of the pause menu. OnNoExitLevel reverses these settings.
    /// </summary>
    public void OnExitButtonPressed()
    {
        AudioListener.volume = 0.0f;

        GlobalInfo.MainGameInfo.pauseFlag = true;
        mouseController.SetActive(false);
        Camera.main.GetComponent<AdmobGwangGo>().jflag = true;
        exitBut.GetComponent<BoxCollider>().enabled = false;
        resumeBut.GetComponent<BoxCollider>().enabled = false;


        Time.timeScale = 0.0f;

        StartCoroutine(ExitAction());
    }

    IEnumerator ExitAction()
    {
        if (exitSelectMenu.GetComponent<TweenAlpha>() != null)
        {
            Destroy(exitSelectMenu.GetComponent<TweenAlpha>());
        }

        // Like PauseAction, this waits only for the end of the frame, so it proceeds even though
        // time was just frozen.
        yield return new WaitForEndOfFrame();
            touchController.SetActive(false);
        mainPlayer.GetComponent<RadarSystem>().enabled = false;

        exitSelectMenu.AddComponent<TweenAlpha>();

        exitSelectMenu.GetComponent<TweenAlpha>().from = 0.0f;
        exitSelectMenu.GetComponent<TweenAlpha>().to = 1.0f;
        exitSelectMenu.GetComponent<TweenAlpha>().duration = 0.3f;

        // The dialog is activated after its tween is set to start at alpha 0. The fade-in then
        // begins from transparent.
        exitSelectMenu.SetActive(true);
    }

    /// <summary>
    /// Started from a stage-clear branch in Update after currentLevel has already been moved on.
    /// StartCoroutine runs this body up to its first yield in the same frame, so MaxLevel records
    /// the next stage's value. For example, clearing the first stage stores (int)SecondStage.
    /// </summary>
    IEnumerator LevelClear()
    {
        int tempIndex = PlayerPrefs.GetInt("MaxLevel");

        if (tempIndex < (int)GlobalInfo.MainGameInfo.currentLevel)
        {
            PlayerPrefs.SetInt("MaxLevel", (int)GlobalInfo.MainGameInfo.currentLevel);

            GlobalInfo.MainGameInfo.maxLevelIndex = (int)GlobalInfo.MainGameInfo.currentLevel;
        }
        Camera.main.GetComponent<AdmobGwangGo>().jflag = true;


        // The resume and exit buttons are disabled straight away. Play then continues for 3
        // seconds of scaled time before the panel appears, and time is frozen only at the very
        // end.
        GlobalInfo.MainGameInfo.pauseFlag = true;
        exitBut.GetComponent<BoxCollider>().enabled = false;
        resumeBut.GetComponent<BoxCollider>().enabled = false;

        yield return new WaitForSeconds(3.0f);
        AudioListener.volume = 0.0f;
        

        touchController.SetActive(false);
        mainPlayer.GetComponent<RadarSystem>().enabled = false;

        if (levelClear.GetComponent<TweenAlpha>() != null)
        {
            Destroy(levelClear.GetComponent<TweenAlpha>());
        }

        yield return new WaitForEndOfFrame();
        
        levelClear.SetActive(true);

        levelClear.AddComponent<TweenAlpha>();

        levelClear.GetComponent<TweenAlpha>().from = 0.0f;
        levelClear.GetComponent<TweenAlpha>().to = 1.0f;
        levelClear.GetComponent<TweenAlpha>().duration = 0.3f;

        GlobalInfo.MainGameInfo.pauseFlag = true;
        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// Each frame, Update checks for game over, refreshes the HUD and then checks whether the
    /// current stage is cleared. The stage-clear checks come last, after the ammo and health checks
    /// for the same frame.
    /// </summary>
    void Update()
    {
        // The test is strictly below zero, so health of exactly 0 does not end the game. The ammo
        // branch below shares gameOverFlag, so if both conditions hold in one frame, only the
        // first starts LoadScoreScene.
        if (GlobalInfo.MainGameInfo.health < 0 && !gameOverFlag)
        {
            gameOverFlag = true;
            gameOverLabel.SetActive(true);
            StartCoroutine(LoadScoreScene());
        }

        // Both ammo counts must be below zero. Running out of only one type does not end the game.
        if (GlobalInfo.MainGameInfo.maxGTAAmmo < 0 && GlobalInfo.MainGameInfo.maxGTGAmmo < 0 && !gameOverFlag)
        {
            gameOverFlag = true;
            gameOverLabel.SetActive(true);
            StartCoroutine(LoadScoreScene());
        }

        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.FirstStage)
		{
			// The slider value is the origin's child count divided by a fixed per-stage number.
			// For example, 3 children left in the first stage gives 3 / 5.0 = 0.6. The divisors
			// are 5, 12, 14, 21 and 19 for stages one to five, and the float literal avoids
			// integer division.
			enemyProgressBar.GetComponent<UISlider>().value = firstStage_Origin.transform.childCount/5.0f;
		}
        
        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.SecondStage)
        {
			enemyProgressBar.GetComponent<UISlider>().value = secondStage_Origin.transform.childCount / 12.0f;
        }

        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.ThirdStage)
        {
			enemyProgressBar.GetComponent<UISlider>().value = thirdStage_Origin.transform.childCount / 14.0f;
        }

        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.ForthStage)
        {
			enemyProgressBar.GetComponent<UISlider>().value = forthStage_Origin.transform.childCount / 21.0f;
        }

        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.FifthStage)
        {
			enemyProgressBar.GetComponent<UISlider>().value = fifthStage_Origin.transform.childCount / 19.0f;
        }


        // The labels first show the raw counts. Any count of zero or below is then overwritten
        // with "0", so the negative values that trigger game over never appear on screen.
        gtaLabel.GetComponent<UILabel>().text = GlobalInfo.MainGameInfo.maxGTAAmmo.ToString();
        gtgLabel.GetComponent<UILabel>().text = GlobalInfo.MainGameInfo.maxGTGAmmo.ToString();

        if (GlobalInfo.MainGameInfo.maxGTAAmmo <= 0)
        {
            gtaLabel.GetComponent<UILabel>().text = "0";
        }

        if (GlobalInfo.MainGameInfo.maxGTGAmmo <= 0)
        {
            gtgLabel.GetComponent<UILabel>().text = "0";
        }


        // Stage clear logic.
        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.FirstStage && firstStage_Origin.transform.childCount == 0)
        {
            // The current stage's origin has no children left, so currentLevel moves to the next
            // stage, the score is reset and LevelClear starts. After the change this branch no
            // longer matches, so it fires once per cleared stage. The next branch tests the new
            // stage's origin in the same frame and fires only if that origin also has zero
            // children. The health set here lasts until OnNextLevel sets the next stage's value.
            GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.SecondStage;
            GlobalInfo.MainGameInfo.score = 0;
            GlobalInfo.MainGameInfo.health = 350;
            GlobalInfo.MainGameInfo.pauseFlag = true;
            levelUpFlag = true;
            StartCoroutine(LevelClear());

        }

        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.SecondStage && secondStage_Origin.transform.childCount == 0)
        {
            GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.ThirdStage;
            GlobalInfo.MainGameInfo.score = 0;
            GlobalInfo.MainGameInfo.health = 450;
            GlobalInfo.MainGameInfo.pauseFlag = true;
            levelUpFlag = true;
            StartCoroutine(LevelClear());

        }

        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.ThirdStage && thirdStage_Origin.transform.childCount == 0)
        {
            GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.ForthStage;
            GlobalInfo.MainGameInfo.health = 400;
            GlobalInfo.MainGameInfo.score = 0;
            GlobalInfo.MainGameInfo.pauseFlag = true;
            levelUpFlag = true;
            StartCoroutine(LevelClear());

        }

        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.ForthStage && forthStage_Origin.transform.childCount == 0)
        {
            GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.FifthStage;
            GlobalInfo.MainGameInfo.health = 450;
            GlobalInfo.MainGameInfo.pauseFlag = true;
            GlobalInfo.MainGameInfo.score = 0;
            levelUpFlag = true;
            StartCoroutine(LevelClear());

        }

        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.FifthStage && fifthStage_Origin.transform.childCount == 0)
        {
            // Clearing the fifth stage moves to SixthStage, which has no origin object here.
            // NextLevelAction then shows the coming-soon panel instead of a mission brief.
            GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.SixthStage;
            GlobalInfo.MainGameInfo.health = 450;
            GlobalInfo.MainGameInfo.score = 0;
            GlobalInfo.MainGameInfo.pauseFlag = true;
            levelUpFlag = true;
            StartCoroutine(LevelClear());
        }

    }

    /// <summary>
    /// The joystick handlers write -1, 0 or +1 to the shared axisValue. Either release handler
    /// resets it to 0, whichever direction was pressed.
    /// </summary>
    public void OnLeftJoystickPressed()
	{
        GlobalInfo.MainGameInfo.axisValue = -1.0f;
	}

	public void OnLeftJoystickReleased()
	{
        GlobalInfo.MainGameInfo.axisValue = 0.0f;
	}

	public void OnRightJoystickPressed()
	{
        GlobalInfo.MainGameInfo.axisValue = 1.0f;
	}

	public void OnRightJoystickReleasd()
	{
        GlobalInfo.MainGameInfo.axisValue = 0.0f;
	}

	/// <summary>
	/// The origin is activated at once, mission_1 appears after 3 seconds, and the reinforcements
	/// appear 15 seconds after that, 18 seconds in all. These waits count scaled time, so pausing
	/// delays them.
	/// </summary>
	IEnumerator FirstLevel()
	{
		firstStage_Origin.SetActive(true);
		yield return new WaitForSeconds(3.0f);


            mission_1.SetActive(true);
        yield return new WaitForSeconds(15.0f);
		foreach (GameObject gb in firstStage_reinforcement)
		{
			gb.SetActive(true);
		}

	}

	IEnumerator SecondLevel()
	{
        // The second to fifth stage coroutines each wait a zero-length WaitForSeconds and then
        // hand over to OnNextLevel, which chooses the stage from currentLevel.
        yield return new WaitForSeconds(0.0f);
        StartCoroutine(OnNextLevel());
        		
	}

	IEnumerator ThirdLevel()
	{
        yield return new WaitForSeconds(0.0f);
        StartCoroutine(OnNextLevel());
	}
    IEnumerator ForthLevel()
    {
        yield return new WaitForSeconds(0.0f);
        StartCoroutine(OnNextLevel());
    }
    IEnumerator FifthLevel()
    {
        yield return new WaitForSeconds(0.0f);
        StartCoroutine(OnNextLevel());
    }


	/// <summary>
	/// Handles game over. Update has already shown gameOverLabel. The buttons are disabled at once,
	/// play continues for 5 scaled seconds, then sound is muted and input is turned off.
	/// </summary>
	IEnumerator LoadScoreScene()
	{
        GlobalInfo.MainGameInfo.pauseFlag = true;
        resumeBut.GetComponent<BoxCollider>().enabled = false;
        exitBut.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(5.0f);
        AudioListener.volume = 0.0f;
        levelFail.SetActive(true);
        touchController.SetActive(false);
        mainPlayer.GetComponent<RadarSystem>().enabled = false;

        if (levelFail.GetComponent<TweenAlpha>() != null)
        {
            Destroy(levelFail.GetComponent<TweenAlpha>());
        }



        // Time is frozen only after the end-of-frame wait. Until then the removed tween is gone
        // and the fail panel can fade in from alpha 0.
        yield return new WaitForEndOfFrame();

        Time.timeScale = 0.0f;

        GlobalInfo.MainGameInfo.pauseFlag = true;

        levelFail.AddComponent<TweenAlpha>();

        levelFail.GetComponent<TweenAlpha>().from = 0.0f;
        levelFail.GetComponent<TweenAlpha>().to = 1.0f;
        levelFail.GetComponent<TweenAlpha>().duration = 0.3f;


    }

    /// <summary>
    /// Time is unfrozen first. ResumeAction uses WaitForSeconds, which cannot complete while
    /// Time.timeScale is 0.
    /// </summary>
    public void OnResumeButtonPressed()
    {
        Camera.main.GetComponent<AdmobGwangGo>().jflag = true;


        GlobalInfo.MainGameInfo.pauseFlag = false;

        Time.timeScale = 1.0f;

        mouseController.SetActive(true);

        StartCoroutine(ResumeAction());
    }

    /// <summary>
    /// Touch input and the radar return at once while the menu fades out. Sound, pauseFlag and the
    /// button colliders come back only after the 0.35 second wait, once the fade has finished.
    /// </summary>
    IEnumerator ResumeAction()
    {
        if (pauseMenu.GetComponent<TweenAlpha>() != null)
        {
            Destroy(pauseMenu.GetComponent<TweenAlpha>());
        }

        yield return new WaitForEndOfFrame();
        pauseMenu.AddComponent<TweenAlpha>();

        pauseMenu.GetComponent<TweenAlpha>().from = 1.0f;
        pauseMenu.GetComponent<TweenAlpha>().to = 0.0f;
        pauseMenu.GetComponent<TweenAlpha>().duration = 0.3f;

        touchController.SetActive(true);
        mainPlayer.GetComponent<RadarSystem>().enabled = true;

        yield return new WaitForSeconds(0.35f);

        if (GlobalInfo.MainGameInfo.soundFlag)
        {
            AudioListener.volume = 1.0f;
        }
        else
        {
            AudioListener.volume = 0.0f;
        }

        GlobalInfo.MainGameInfo.pauseFlag = false;

        pauseMenu.SetActive(false);

        resumeBut.GetComponent<BoxCollider>().enabled = true;
        exitBut.GetComponent<BoxCollider>().enabled = true;
    }


    /// <summary>
    /// Reloads scene index 2. When levelUpFlag is set, a stage-clear branch has already moved
    /// currentLevel on, so the switch moves it back one step. For example, clearing the third stage
    /// set ForthStage, and replay restores ThirdStage. FirstStage needs no case, since levelUpFlag
    /// is only set after currentLevel moves past it.
    /// </summary>
    public void OnReplayButtonPressed()
    {
        GlobalInfo.MainGameInfo.score = 0;
        GlobalInfo.MainGameInfo.pauseFlag = false;

        Time.timeScale = 1.0f;

        if (levelUpFlag)
        {
            GlobalInfo.MainGameInfo.firstStateFlag = true;

            switch (GlobalInfo.MainGameInfo.currentLevel)
            {
                case GlobalInfo.GameLevel.SecondStage:
                    GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.FirstStage;
                    Application.LoadLevel(2);
                    break;
                case GlobalInfo.GameLevel.ThirdStage:
                    GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.SecondStage;
                    Application.LoadLevel(2);
                    break;
                case GlobalInfo.GameLevel.ForthStage:
                    GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.ThirdStage;
                    Application.LoadLevel(2);
                    break;
                case GlobalInfo.GameLevel.FifthStage:
                    GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.ForthStage;
                    Application.LoadLevel(2);
                    break;
                case GlobalInfo.GameLevel.SixthStage:
                    GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.FifthStage;
                    Application.LoadLevel(2);
                    break;
            }
        }
        else if (!levelUpFlag)
        {
            // Without a level-up, currentLevel still names the stage being played, so the scene is
            // simply reloaded.
            Application.LoadLevel(2);
        }
    }

    /// <summary>
    /// Saves MaxLevel the same way as the exit handler, unpauses, restores time scale and loads
    /// scene index 1.
    /// </summary>
    public void OnMenuButtonPressed()
    {
        int tempIndex = PlayerPrefs.GetInt("MaxLevel");

        if (tempIndex < (int)GlobalInfo.MainGameInfo.currentLevel)
        {
            PlayerPrefs.SetInt("MaxLevel", (int)GlobalInfo.MainGameInfo.currentLevel);

            GlobalInfo.MainGameInfo.maxLevelIndex = (int)GlobalInfo.MainGameInfo.currentLevel;
        }

        GlobalInfo.MainGameInfo.pauseFlag = false;

        Time.timeScale = 1.0f;

        Application.LoadLevel(1);
    }

    /// <summary>
    /// After the fifth stage, currentLevel is SixthStage and only the coming-soon panel follows, so
    /// pauseFlag stays true. For any other stage it is cleared. Time scale is restored in both
    /// cases, so the later WaitForSeconds calls can finish.
    /// </summary>
    public void OnNextLevelPressed()
    {
        if(GlobalInfo.MainGameInfo.currentLevel != GlobalInfo.GameLevel.SixthStage)
        {
            GlobalInfo.MainGameInfo.pauseFlag = false;
        }
        else
        {
            GlobalInfo.MainGameInfo.pauseFlag = true;
        }
        
        Time.timeScale = 1.0f;
        

        StartCoroutine(NextLevelAction());
    }

    IEnumerator NextLevelAction()
    {
        // For SixthStage, MaxLevel and maxLevelIndex are set to 4 directly, without comparing
        // against the stored value.
        if (GlobalInfo.MainGameInfo.currentLevel == GlobalInfo.GameLevel.SixthStage)
        {
            StartCoroutine(ComingSoon());
            GlobalInfo.MainGameInfo.maxLevelIndex = 4;
            PlayerPrefs.SetInt("MaxLevel", 4);
        }
        else
        {
            if (levelClear.GetComponent<TweenAlpha>() != null)
            {
                Destroy(levelClear.GetComponent<TweenAlpha>());
            }

            if (mission_brief.GetComponent<TweenAlpha>() != null)
            {
                Destroy(mission_brief.GetComponent<TweenAlpha>());
            }

            yield return new WaitForEndOfFrame();

            // The brief is activated and every sprite in it is hidden, then the switch below turns
            // on just the one for the upcoming stage. Stages without a case show no sprite.
            mission_brief.SetActive(true);

            foreach (GameObject gb in mission_brief_sprite)
            {
                gb.SetActive(false);
            }

            switch (GlobalInfo.MainGameInfo.currentLevel)
            {
                case GlobalInfo.GameLevel.SecondStage:
                    mission_brief_sprite[1].SetActive(true);
                    break;
                case GlobalInfo.GameLevel.ThirdStage:
                    mission_brief_sprite[2].SetActive(true);
                    break;
                case GlobalInfo.GameLevel.ForthStage:
                    mission_brief_sprite[3].SetActive(true);
                    break;
                case GlobalInfo.GameLevel.FifthStage:
                    mission_brief_sprite[4].SetActive(true);
                    break;
            }


            // levelClear fades out but is not deactivated. OnMissionBackAction relies on this when
            // it fades levelClear back in.
            levelClear.AddComponent<TweenAlpha>();

            levelClear.GetComponent<TweenAlpha>().from = 1.0f;
            levelClear.GetComponent<TweenAlpha>().to = 0.0f;
            levelClear.GetComponent<TweenAlpha>().duration = 0.3f;


            mission_brief.AddComponent<TweenAlpha>();

            mission_brief.GetComponent<TweenAlpha>().from = 0.0f;
            mission_brief.GetComponent<TweenAlpha>().to = 1.0f;
            mission_brief.GetComponent<TweenAlpha>().duration = 0.3f;
        }
    }

    /// <summary>
    /// Starts the next stage from the brief. Clearing levelUpFlag here means a later replay reloads
    /// the current stage instead of stepping back. The coroutine also restores sound by soundFlag
    /// and saves MaxLevel for the stage about to start.
    /// </summary>
    IEnumerator OnMissionBriefAction()
    {
        levelUpFlag = false;
        Camera.main.GetComponent<AdmobGwangGo>().jflag = false;

        if (GlobalInfo.MainGameInfo.soundFlag)
        {
            AudioListener.volume = 1.0f;
        }
        else
        {
            AudioListener.volume = 0.0f;
        }

        int tempIndex = PlayerPrefs.GetInt("MaxLevel");

        if (tempIndex < (int)GlobalInfo.MainGameInfo.currentLevel)
        {
            PlayerPrefs.SetInt("MaxLevel", (int)GlobalInfo.MainGameInfo.currentLevel);

            GlobalInfo.MainGameInfo.maxLevelIndex = (int)GlobalInfo.MainGameInfo.currentLevel;
        }

        if (mission_brief.GetComponent<TweenAlpha>() != null)
        {
            Destroy(mission_brief.GetComponent<TweenAlpha>());
        }




        yield return new WaitForEndOfFrame();
        mission_brief.AddComponent<TweenAlpha>();

        mission_brief.GetComponent<TweenAlpha>().from = 1.0f;
        mission_brief.GetComponent<TweenAlpha>().to = 0.0f;

        touchController.SetActive(true);
        mainPlayer.GetComponent<RadarSystem>().enabled = true;

        // After the fade, pauseFlag is cleared and the buttons are re-enabled. The brief is
        // hidden, then OnNextLevel activates the stage's enemies.
        yield return new WaitForSeconds(0.35f);


        GlobalInfo.MainGameInfo.pauseFlag = false;

        resumeBut.GetComponent<BoxCollider>().enabled = true;
        exitBut.GetComponent<BoxCollider>().enabled = true;

        mission_brief.SetActive(false);
        StartCoroutine(OnNextLevel());
        
    }

    /// <summary>
    /// Called from the coming-soon panel's back button. It reverses the crossfade that ComingSoon
    /// started.
    /// </summary>
    public void OnComingSoonBack()
    {
        StartCoroutine(ComingSoonBack());
    }

    /// <summary>
    /// Crossfades levelClear out and comingSoon in over 0.3 seconds. levelClear stays active at
    /// alpha 0, which lets ComingSoonBack fade it back in.
    /// </summary>
    IEnumerator ComingSoon()
    {

        if (comingSoon.GetComponent<TweenAlpha>() != null)
        {
            Destroy(comingSoon.GetComponent<TweenAlpha>());
        }

        if (levelClear.GetComponent<TweenAlpha>() != null)
        {
            Destroy(levelClear.GetComponent<TweenAlpha>());
        }
        yield return new WaitForEndOfFrame();

        comingSoon.SetActive(true);


        comingSoon.AddComponent<TweenAlpha>();

        comingSoon.GetComponent<TweenAlpha>().from = 0.0f;
        comingSoon.GetComponent<TweenAlpha>().to = 1.0f;
        comingSoon.GetComponent<TweenAlpha>().duration = 0.3f;


        levelClear.AddComponent<TweenAlpha>();

        levelClear.GetComponent<TweenAlpha>().from = 1.0f;
        levelClear.GetComponent<TweenAlpha>().to = 0.0f;
        levelClear.GetComponent<TweenAlpha>().duration = 0.3f;

        yield return new WaitForSeconds(0.35f);

        


    }

    /// <summary>
    /// Fades levelClear back in and comingSoon out. comingSoon is deactivated only after the 0.35
    /// second wait, once its fade is done.
    /// </summary>
    IEnumerator ComingSoonBack()
    {
        if (comingSoon.GetComponent<TweenAlpha>() != null)
        {
            Destroy(comingSoon.GetComponent<TweenAlpha>());
        }

        if (levelClear.GetComponent<TweenAlpha>() != null)
        {
            Destroy(levelClear.GetComponent<TweenAlpha>());
        }

        yield return new WaitForEndOfFrame();


        comingSoon.AddComponent<TweenAlpha>();

        comingSoon.GetComponent<TweenAlpha>().from = 1.0f;
        comingSoon.GetComponent<TweenAlpha>().to = 0.0f;
        comingSoon.GetComponent<TweenAlpha>().duration = 0.3f;

        levelClear.AddComponent<TweenAlpha>();

        levelClear.GetComponent<TweenAlpha>().from = 0.0f;
        levelClear.GetComponent<TweenAlpha>().to = 1.0f;
        levelClear.GetComponent<TweenAlpha>().duration = 0.3f;

        yield return new WaitForSeconds(0.35f);

        comingSoon.SetActive(false);
    }

    

    /// <summary>
    /// Each stage case logs its screen, sets health and ammo caps, and activates the stage's
    /// origin. After 3 seconds it shows that stage's mission label, then waits 60 seconds (second
    /// and fourth stages) or 120 seconds (third and fifth) before activating the reinforcements.
    /// These waits count scaled time, so pauses extend them.
    /// </summary>
    IEnumerator OnNextLevel()
    {
        switch (GlobalInfo.MainGameInfo.currentLevel)
        {
            case GlobalInfo.GameLevel.SecondStage:
                googleAnalytics.LogScreen("NWCSecondMission");
                GlobalInfo.MainGameInfo.health = 300;
                GlobalInfo.MainGameInfo.maxGTAAmmo = 20;
                GlobalInfo.MainGameInfo.maxGTGAmmo = 500;
                secondStage_Origin.SetActive(true);
                yield return new WaitForSeconds(3.0f);

                mission_2.SetActive(true);
               yield return new WaitForSeconds(60.0f);

                    foreach (GameObject gb in secondStage_reinforcement)
                    {
                        gb.SetActive(true);
                    }
                    break;

                case GlobalInfo.GameLevel.ThirdStage:
                    googleAnalytics.LogScreen("NWCThirdMission");
                    GlobalInfo.MainGameInfo.maxGTAAmmo = 30;
                    GlobalInfo.MainGameInfo.maxGTGAmmo = 700;
                    GlobalInfo.MainGameInfo.health = 400;
                    thirdStage_Origin.SetActive(true);
                    yield return new WaitForSeconds(3.0f);

                    mission_3.SetActive(true);
                    yield return new WaitForSeconds(120.0f);

                    foreach (GameObject gb in thirdStage_reinforcement)
                    {
                        gb.SetActive(true);
                    }
                    break;

                case GlobalInfo.GameLevel.ForthStage:
                    googleAnalytics.LogScreen("NWCForthMission");
                    GlobalInfo.MainGameInfo.maxGTAAmmo = 40;
                    GlobalInfo.MainGameInfo.maxGTGAmmo = 700;
                    GlobalInfo.MainGameInfo.health = 400;
                    forthStage_Origin.SetActive(true);
                    yield return new WaitForSeconds(3.0f);

                    mission_4.SetActive(true);
                    yield return new WaitForSeconds(60.0f);

                    foreach (GameObject gb in forthStage_reinforcement)
                    {
                        gb.SetActive(true);
                    }
                    break;

                case GlobalInfo.GameLevel.FifthStage:
                    googleAnalytics.LogScreen("NWCFifthMission");
                    GlobalInfo.MainGameInfo.maxGTAAmmo = 40;
                    GlobalInfo.MainGameInfo.maxGTGAmmo = 1000;
                    GlobalInfo.MainGameInfo.health = 400;
                    fifthStage_Origin.SetActive(true);
                    yield return new WaitForSeconds(3.0f);

                    mission_5.SetActive(true);
                    yield return new WaitForSeconds(120.0f);

                    foreach (GameObject gb in fifthStage_reinforcement)
                    {
                        gb.SetActive(true);
                    }
                    break;

                case GlobalInfo.GameLevel.SixthStage:
                    // For SixthStage, currentLevel goes back to FifthStage and scene index 0 is
                    // loaded.
                    GlobalInfo.MainGameInfo.currentLevel = GlobalInfo.GameLevel.FifthStage;
                    Application.LoadLevel(0);
                    yield return new WaitForSeconds(0.0f);
                    break;
		// FirstStage and any other value fall through here with no setup. Start handles the first
		// stage through FirstLevel instead.
		default:
			yield return new WaitForSeconds(0.0f);
			break;
            }
    }

    public void OnMissionBeginPressed()
    {
        StartCoroutine(OnMissionBriefAction());
    }

    public void OnMissionBackPressed()
    {
        StartCoroutine(OnMissionBackAction());
    }

    /// <summary>
    /// Reverses the crossfade from NextLevelAction. Both panels are activated first so each can
    /// fade: levelClear fades in, mission_brief fades out, and the brief is deactivated after 0.35
    /// seconds.
    /// </summary>
    IEnumerator OnMissionBackAction()
    {
        mission_brief.SetActive(true);
        levelClear.SetActive(true);

        if (levelClear.GetComponent<TweenAlpha>() != null)
        {
            Destroy(levelClear.GetComponent<TweenAlpha>());
        }

        if (mission_brief.GetComponent<TweenAlpha>() != null)
        {
            Destroy(mission_brief.GetComponent<TweenAlpha>());
        }

        yield return new WaitForEndOfFrame();


        levelClear.AddComponent<TweenAlpha>();

        levelClear.GetComponent<TweenAlpha>().from = 0.0f;
        levelClear.GetComponent<TweenAlpha>().to = 1.0f;
        levelClear.GetComponent<TweenAlpha>().duration = 0.3f;


        mission_brief.AddComponent<TweenAlpha>();

        mission_brief.GetComponent<TweenAlpha>().from = 1.0f;
        mission_brief.GetComponent<TweenAlpha>().to = 0.0f;
        mission_brief.GetComponent<TweenAlpha>().duration = 0.3f;

        yield return new WaitForSeconds(0.35f);
        mission_brief.SetActive(false);

    }

}
