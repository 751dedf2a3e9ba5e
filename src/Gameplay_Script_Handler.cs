/*
 * Runs one gameplay scene. On wake it stores itself in the static gsh, reads the selected and
 * unlocked level numbers from PlayerPrefs, activates the matching level object and shows a
 * two-second loading screen before the objective dialog. Level objects report kills through
 * UpdateTargets. That call either opens the level's destination or, like PlayerDied, starts a
 * three-second delay into the complete or fail dialog. Those two dialogs share the
 * level_complete_or_fail_event flag, so whichever fires first wins, and later calls and the Escape
 * pause are ignored. Pausing and both end dialogs set timeScale near zero; resume, restart and
 * home put it back to 1 before going on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gameplay_Script_Handler : MonoBehaviour
{
    public GameObject objective_dailoug;
    public string[] objectiveText;

    public GameObject gp_1, gp_3;

    public GameObject loadingScreenObject,
                      pause_dailoug, level_fail, level_complete;
    public GameObject[] totalLevels;

    public bool level_complete_or_fail_event;
    public bool displayAdsOnce;

    public bool level_complete_test, level_fail_test;
    public GameObject rate_us_dialoug;
    public int selectedLevel_Prefs, unlockedLevel_Prefs;

    /// <summary>
    /// Set in Awake before loadNextLevel runs, because the level object activated there calls back
    /// through it during its own Awake.
    /// </summary>
    public static Gameplay_Script_Handler gsh;

    public GameObject Map_Player;

    public Text Targets;

    public Text levelFailtext;

    public bool isSprinting;
    public Image sprintButton;
    public Image CrouchButton;
    public Sprite[] sprint;
    public Sprite[] crouch;

    void Awake()
    {
        gsh = this;

        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.gpSound);

        //Getting Level Numbers Variable Form Player Pref
        selectedLevel_Prefs = PlayerPrefs.GetInt(GameConstants.selectedPref, 1);
        unlockedLevel_Prefs = PlayerPrefs.GetInt(GameConstants.unlockedPref, 1);

        // timeScale is global and carries across scene loads, so a scene entered from a paused or
        // ended state would otherwise start frozen.
        Time.timeScale = 1;

        PlayerPrefs.SetInt("ChartBoastPart", 1);

        //log user played screen event
        Debug.Log("Hide Banner and Log Screen Event Call Sent");
        ConsoliPELDERIXUtills.logScreen("User started playing : " + selectedLevel_Prefs);
        ConsoliPELDERIXUtills.hideBanner();

        //Loading level with number
        if (selectedLevel_Prefs < totalLevels.Length)
        {
            loadNextLevel(selectedLevel_Prefs);
        }

        StartCoroutine(loadScreenDisplay());
    }
    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        // Scaled-time wait; Awake has just set timeScale to 1, so this lasts two real seconds.
        yield return new WaitForSeconds(2.0f);
        loadingScreenObject.SetActive(false);

        //Intiate Level Objective...
        initializeObjective_Text();
    }
    void initializeObjective_Text()
    {
        // The objective array counts from 0 while the level array is indexed by the level number
        // itself: level 1 reads objectiveText[0], and Awake activated totalLevels[1].
        objective_text(objectiveText[selectedLevel_Prefs - 1]);
        objective_dailoug.SetActive(true);
    }
    void Update()
    {
        // Escape pauses only while no end dialog is up, so the pause dialog cannot be stacked over
        // a result screen.
        if (Input.GetKeyDown(KeyCode.Escape) && !level_complete_or_fail_event)
        {
            pause_game_play();
        }
        //For Testing
        if (level_complete_test)
        {
            level_complete_test = false;
            level_complete_dailoug();
        }
        if (level_fail_test)
        {
            level_fail_test = false;
            level_fail_dailoug("Testing...");
        }
    }

    public void UpdateTargets(int TargetKilled, int TotalTargets)
    {
        Targets.text = TargetKilled + " / " + TotalTargets;

        // Example: with 5 targets the fifth kill reports 5 / 5 and lands here. A level with 0
        // targets lands here on its first report from LevelHandler.Awake.
        if (TargetKilled == TotalTargets)
        {
            // A level with a destination only reveals it here, and finishing is then left to the
            // destination object rather than to this method.
            if (totalLevels[selectedLevel_Prefs].GetComponent<LevelHandler>().hasDestination)
                totalLevels[selectedLevel_Prefs].GetComponent<LevelHandler>().enableDestination();
            else
                EnemyAllDied();
        }
    }
    public void PlayerDied()
    {
        // If the player dies and the last enemy falls within the same three seconds, both
        // coroutines run. For example, a death at t and a clear at t+1 show the fail dialog at
        // t+3, and the complete call at t+4 does nothing.
        StartCoroutine(DelayWaitDied(false));
    }
    public void EnemyAllDied()
    {
        StartCoroutine(DelayWaitDied(true));
    }

    /// <summary>
    /// complete true completes the level and false fails it. The wait is in scaled time, so if a
    /// pause drops timeScale to 0.0000001 first, 3 seconds stretch to 30,000,000 real seconds until
    /// play resumes.
    /// </summary>
    public IEnumerator DelayWaitDied(bool complete)
    {
        yield return new WaitForSeconds(3f);

        if (complete)
            level_complete_dailoug();
		else
            level_fail_dailoug("You have got killed by enemies, Better luck next time.");
	}


    public void sprintToggle()
    {
        // The flag flips before the sprite is picked; sprite 1 means sprinting and sprite 0 means
        // not.
        isSprinting = !isSprinting;

        if (isSprinting)
            sprintButton.sprite = sprint[1];
		else if (!isSprinting)
            sprintButton.sprite = sprint[0];
        }

    public void crouchToggle (bool crouching)
    {
        // Only the button art changes here; the crouch state itself is not stored in this class.
        if (crouching)
            CrouchButton.sprite = crouch [1];
        else
            CrouchButton.sprite = crouch [0];
    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        ConsoliAds.Instance.LogScreen("User Rated from Gameplay");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public void hide_all_game_play_buttons()
    {
        gp_1.SetActive(false);
        gp_3.SetActive(false);
    }

    public void show_all_game_play_buttons()
    {
        gp_1.SetActive(true);
        gp_3.SetActive(true);
    }

    void objective_text(string objective)
    {
        // The label must sit two levels down the dialog: the first child of its first child.
        objective_dailoug.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = objective;
    }
    public void Ok_dailoug_pressed()
    {
        objective_dailoug.SetActive(false);
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();

        // The buttons appear 2 scaled seconds after the dialog closes, while the map player is
        // enabled at once.
        StartCoroutine(enable_game_play_buttons_on_start(2));

        Map_Player.SetActive(true);
    }
    IEnumerator enable_game_play_buttons_on_start(float delay_time)
    {
        yield return new WaitForSeconds(delay_time);
        show_all_game_play_buttons();
    }

    public void pause_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Stop();
        }
        Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");
        // Interstitial slot 3 is used for pause. The end dialogs use 2 and the main menu uses 1.
        ConsoliPELDERIXUtills.showAd(3);
        Map_Player.SetActive(false);

        // A tiny nonzero scale rather than 0; play and scaled timers stand still in practice until
        // resume_game_play restores 1.
        Time.timeScale = 0.0000001f;
        pause_dailoug.SetActive(true);
    }

    public void resume_game_play()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.gp_Sound_Resume();
        }
        Map_Player.SetActive(true);

        Time.timeScale = 1;
        pause_dailoug.SetActive(false);
    }

    public void restart_game_play()
    {

        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();

        Time.timeScale = 1;
        // Reloads the current scene by build index, so Awake runs again and rereads the selected
        // level from PlayerPrefs.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void home()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();
        Time.timeScale = 1;
        // Loads build index 1, the same scene next_button_pressed opens.
        SceneManager.LoadScene(1);
    }

    public void not_now_rate()
    {
        if (SoundManager_Script._instance != null)
            SoundManager_Script._instance.buttonClickSound();

        rate_us_dialoug.SetActive(false);
        // Closing the rate dialog falls through to the level-complete screen it was shown in place
        // of.
        level_complete.SetActive(true);
    }

    public void level_fail_dailoug(string failText)
    {
        if (!level_complete_or_fail_event)
        {
            ConsoliPELDERIXUtills.logScreen("User Failed LevelNo : " + selectedLevel_Prefs);
            level_complete_or_fail_event = true;
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelFail);
            }
            Map_Player.SetActive(false);

            levelFailtext.text = failText;

            hide_all_game_play_buttons();

            Handheld.Vibrate();
            Time.timeScale = 0.0000001f;
            level_fail.SetActive(true);
            showAds();
        }
    }

    public GameObject State1, State2;
    private bool CamStateChanged;

    /// <summary>
    /// CamStateChanged starts false, so the first call shows State2 and hides State1; each later
    /// call swaps the two.
    /// </summary>
    public void CamSwitch()
    {
        if (CamStateChanged)
        {
            State1.SetActive(true);
            State2.SetActive(false);
        }
		else
        {
            State2.SetActive(true);
            State1.SetActive(false);
        }

        CamStateChanged = !CamStateChanged;
    }

    public void level_complete_dailoug()
    {
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;

            ConsoliPELDERIXUtills.logScreen("User Completed LevelNo : " + selectedLevel_Prefs);
            GameConstants.addCoins();

            // Unlocks the next level only when the level just played is the highest unlocked one.
            // Example: unlocked 4 and selected 4 makes it 5, while replaying level 2 leaves it at
            // 4.
            if (PlayerPrefs.GetInt(GameConstants.selectedPref, 1) == PlayerPrefs.GetInt(GameConstants.unlockedPref, 1))
            {
                PlayerPrefs.SetInt(GameConstants.unlockedPref, (PlayerPrefs.GetInt(GameConstants.unlockedPref, 1) + 1));
                unlockedLevel_Prefs = PlayerPrefs.GetInt(GameConstants.unlockedPref, 1);
            }
            Handheld.Vibrate();
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.gp_Sound_Stop();
                SoundManager_Script._instance.levelFail_Or_CompleteSound(SoundManager_Script._instance.levelComplete);
            }
            Map_Player.SetActive(false);


            hide_all_game_play_buttons();


            Time.timeScale = 0.0000001f;

            // The rate dialog replaces the complete screen only once: on finishing level 3 while
            // the rateDialoug_show key is unset. Every other win goes straight to level_complete.
            if (PlayerPrefs.GetInt(GameConstants.selectedPref, 1) == 3 && PlayerPrefs.GetInt("rateDialoug_show") != 1)
            {
                PlayerPrefs.SetInt("rateDialoug_show", 1);
                rate_us_dialoug.SetActive(true);
            }
            else
            {
                rate_us_dialoug.SetActive(false);
                level_complete.SetActive(true);
            }

            showAds();
        }
    }

    public void next_button_pressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
            SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
        }
        // Coming_From_GP makes the menu scene open level selection directly. ChartBoastPart 0
        // stops its main-menu interstitial from showing on arrival.
        PlayerPrefs.SetString("Coming_From_GP", "Yes");
        PlayerPrefs.SetInt("ChartBoastPart", 0);
        SceneManager.LoadScene(1);
    }

    void loadNextLevel(int levelNumber)
    {
        // Expects a valid index; Awake checks the number against totalLevels.Length before
        // calling.
        totalLevels[levelNumber].SetActive(true);
    }

    void showAds()
    {
        // displayAdsOnce limits the end-of-level interstitial to one per scene load. Setting
        // ChartBoastPart to 1 lets showMainMenuAds in the menu scene fire again.
        if (displayAdsOnce == false)
        {
            displayAdsOnce = true;
            PlayerPrefs.SetInt("ChartBoastPart", 1);
            Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
            ConsoliPELDERIXUtills.showAd(2);
        }
    }
}
