/*
 * Drives the main menu scene: loading screen and banner, privacy and social links, quality
 * settings, level selection, buying swords with coins, a rewarded video that unlocks one level,
 * and in-app purchases to remove ads or unlock every level. Level progress, coins and swords live
 * in PlayerPrefs through GameConstants and are shared with the gameplay scene. The ChartBoastPart
 * and Coming_From_GP keys carry state from gameplay: returning via Next opens level selection at
 * once and holds back the menu interstitial until the player backs out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases
{
    public GameObject PlayButton, inAppSheet, RemoveAdsButton;

    public GameObject loadingScreenObject, main_menu_screen,
                      level_selection, swordSelectionDialogue,
                      watchVideoButton, unlockAllButton, restore,
                      noAbout_US_MoreApps;

    public Image privacyButton;
    public GameObject aboutUs_Dialoug, aboutUsButton;
    public string aboutUs_text;
    public Text aboutUs_Text_UI;
    public GameObject settings_Dialoug;
    public GameObject lowCheck, mediumCheck, highCheck;
    public GameObject[] level;
    public int playerPrefUnlockValue;
    public GameObject[] swordsButton;
    public Text coinsText;
    public bool inLevelSelection, enableHints_loadingScreen,
                usingAboutUs_Dialoug, clearData;


    public PELDERIXInAppPurchases pelderixInApp;

    public Slider volumeSilder_ref, musicSilder_ref;

    public string[] temp_privacyLink;
    public string privacyLink;

    public bool vital_PrivacyLink, pelderix_PrivacyLink,
                ELRITRO_PrivacyLink, VALBETRA_PrivacyLink, PELVEDOR_PrivacyLink;

    public Sprite[] privacyIcons;

    /// <summary>
    /// Written by DecidePrice and read by BuySword, so the two must run in that order.
    /// </summary>
    private int swordsPrice;

    void OnEnable()
    {
        // Subscribed only while enabled, so a rewarded video finishing while the menu is inactive
        // unlocks nothing here.
        ConsoliAds.onRewardedVideoAdShownEvent += RewardedVideoShown;    
    }

    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= RewardedVideoShown;    
    }

    void Awake()
    {
        // Gameplay leaves timeScale near zero on its end dialogs, and the value carries across
        // scenes.
        Time.timeScale = 1;

        selectingPrivacyLink();

        // Copies the inspector choice into the static flag that the hint text checks in its Start.
        if (enableHints_loadingScreen)
            Hint_Populate_Data.enableHints = true;
        else
            Hint_Populate_Data.enableHints = false;


        if (usingAboutUs_Dialoug)
        {
            aboutUs_Text_UI.text = aboutUs_text;
            aboutUsButton.SetActive(true);
            noAbout_US_MoreApps.SetActive(false);
        }
        else {
            noAbout_US_MoreApps.SetActive(true);
            aboutUsButton.SetActive(false);
        }
    }
    void Start()
    {
        //Playing BackGroundMusic
        SoundManager_Script._instance.playMusic_Sound(SoundManager_Script._instance.mmSound);

        StartCoroutine(loadScreenDisplay());

        //Hide Remove Ads Button
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
            RemoveAdsButton.SetActive(false);
        else
            RemoveAdsButton.SetActive(true);

        //Showing Main Menu Ads
        showMainMenuAds();

        // A missing key reads as an empty string, so no null check is needed. Coming back via
        // Next, ChartBoastPart is already 0, so showMainMenuAds above did nothing. Setting it to 1
        // here lets backButton show the interstitial later.
        if (PlayerPrefs.GetString("Coming_From_GP").Equals("Yes"))
        {
            playButton();
            PlayerPrefs.DeleteKey("Coming_From_GP");
            PlayerPrefs.SetInt("ChartBoastPart", 1);
        }
    }

    public void selectingPrivacyLink()
    {
        // The flags are checked in a fixed order and the first true one wins. If none is set,
        // privacyLink and the icon keep their inspector values, yet the button is still resized to
        // its sprite.
        if (vital_PrivacyLink == true)
        {
            privacyLink = temp_privacyLink[0];
            privacyButton.sprite = privacyIcons[0];
        }
        else if (pelderix_PrivacyLink == true)
        {
            privacyLink = temp_privacyLink[1];
            privacyButton.sprite = privacyIcons[1];
        }
        else if (ELRITRO_PrivacyLink == true)
        {
            privacyLink = temp_privacyLink[2];
            privacyButton.sprite = privacyIcons[2];
        }
        else if (VALBETRA_PrivacyLink == true)
        {
            privacyLink = temp_privacyLink[3];
            privacyButton.sprite = privacyIcons[3];
        }
        else if (PELVEDOR_PrivacyLink == true)
        {
            privacyLink = temp_privacyLink[4];
            privacyButton.sprite = privacyIcons[4];
        }
        privacyButton.SetNativeSize();
    }

    public void privacyPolicy()
    {
        Application.OpenURL(privacyLink);
    }
    void showMainMenuAds()
    {
        // ChartBoastPart works as a one-shot gate: it is cleared after showing and set again by
        // the gameplay scene. Both branches show the same slot; MM_Ad_Call only alternates between
        // 0 and 1.
        if (PlayerPrefs.GetInt("ChartBoastPart") == 1)
        {
            if (PlayerPrefs.GetInt("MM_Ad_Call") == 0)
            {
                ConsoliPELDERIXUtills.showAd(1);
                Debug.Log("Calling 1st ConsoliPELDERIXUtills.showAd = 1");
                PlayerPrefs.SetInt("MM_Ad_Call", 1);
            }
            else
            {
                ConsoliPELDERIXUtills.showAd(1);
                Debug.Log("Calling 2nd ConsoliPELDERIXUtills.showAd = 1");
                PlayerPrefs.SetInt("MM_Ad_Call", 0);
            }
            PlayerPrefs.SetInt("ChartBoastPart", 0);
        }
    }
    IEnumerator loadScreenDisplay()
    {
        Debug.Log("Banner Call Sent Now Show Ad = Banner");
        ConsoliPELDERIXUtills.showBanner();
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        loadingScreenObject.SetActive(false);
    }

    void Update()
    {
        // Escape shows the exit ad on the main screen and goes back from level selection.
        if (!inLevelSelection)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
                ConsoliPELDERIXUtills.showExitAd();
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                backButton();
            }
        }
    }

    //MenuScreen Dialogues Functions
    public void aboutUsDialoug(bool show)
    {
        if (show)
            aboutUs_Dialoug.SetActive(true);
        else if (!show)
            aboutUs_Dialoug.SetActive(false);
    }

    public void settingsDialoug(bool show)
    {
        if (show)
            settings_Dialoug.SetActive(true);
        else if (!show)
            settings_Dialoug.SetActive(false);
    }
    //For Rate Button
    public void rateUSButton()
    {
        ConsoliAds.Instance.LogScreen("User Rated from Main Menu Button");
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }
    public void moreAppsButton()
    {
        ConsoliAds.Instance.LogScreen("User Rated from Main Menu Button");
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
    }

    public string fb_Link, youTube_Link, gPlus_Link,twitterLink;

    public void visitFacebook()
    {
        Application.OpenURL(fb_Link);
    }

    public void visitYoutube()
    {
        Application.OpenURL(youTube_Link);
    }

    public void visitTwitter()
    {
        Application.OpenURL(twitterLink);
    }

    public void visitGooglePlus()
    {
        Application.OpenURL(gPlus_Link);
    }

    public void playButton()
    {
          main_menu_screen.SetActive(false);
          level_selection.SetActive(true);
          inLevelSelection = true;
          level_selection_initaliztion();
    }


    //Update Quality Settings
    public void changeQuality_Settings(int option)
    {
        // Options 1, 2 and 3 map to quality indices 1, 3 and 5, and only the highest turns on 2x
        // antialiasing. Passing false skips Unity's expensive changes. Any other value changes
        // nothing.
        switch (option)
        {
            case 1:
                  QualitySettings.SetQualityLevel(1, false);
                  QualitySettings.vSyncCount=0;
                  QualitySettings.antiAliasing=0;
                  lowCheck.SetActive(true);
                  mediumCheck.SetActive(false);
                  highCheck.SetActive(false);
                break;

            case 2:
                  QualitySettings.SetQualityLevel(3, false);
                  QualitySettings.vSyncCount=0;
                  QualitySettings.antiAliasing=0;
                  lowCheck.SetActive(false);
                  mediumCheck.SetActive(true);
                  highCheck.SetActive(false);
                break;
            case 3:
                  QualitySettings.SetQualityLevel(5, false);
                  QualitySettings.vSyncCount=0;
                  QualitySettings.antiAliasing=2;
                  lowCheck.SetActive(false);
                  mediumCheck.SetActive(false);
                  highCheck.SetActive(true);
                break;
        }       
    }

    public void level_selection_initaliztion()
    {
        Time.timeScale = 1;

        // With no default, a missing key reads as 0. Once every level is unlocked, the unlock-all
        // and video buttons are hidden.
        if(PlayerPrefs.GetInt (GameConstants.unlockedPref) >= level.Length)
        {
            unlockAllButton.SetActive(false);
            watchVideoButton.SetActive(false);
        }

        ConsoliAds.Instance.LogScreen("Showing : " + Application.loadedLevelName);
        levelCheck();
    }

    public void levelCheck()
    {
        playerPrefUnlockValue = PlayerPrefs.GetInt (GameConstants.unlockedPref , 1);

        // Example: unlocked 3 with 10 buttons enables buttons 0 to 2 and hides their first child.
        // The level.Length bound stops the loop when unlocked is larger than the button count.
        for(int i = 0 ; i < playerPrefUnlockValue && i < level.Length ; i++)
        {
            level[i].GetComponent<Button>().interactable = true;
            level[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }


    public void PlayLevel(int levelNumber)
    {
        // Every level loads the Level1 scene, and the gameplay handler picks the level object from
        // the selectedPref stored here. From level 3 on, the player picks a sword first and
        // startGame loads the scene.
        if (levelNumber > 2)
        {
            PlayerPrefs.SetInt(GameConstants.selectedPref, levelNumber);
            swordSelectionDialogue.SetActive(true);

            initializeSwordSelection();
        }
        else
        {
            loadingScreenObject.SetActive(true);
            PlayerPrefs.SetInt(GameConstants.selectedPref, levelNumber);
            Application.LoadLevel("Level1");
        }
    }

    public void swordsSelection(int swordNo)
    {
        // Resetting first hides every owned sword's marker, so afterwards only the chosen sword
        // shows it.
        initializeSwordSelection();

        // A value of 1 marks the sword as owned. An unowned sword is priced and bought, and a
        // successful BuySword calls back here, finds it owned and equips it.
        if (GameConstants.getSwordNumber(swordNo) == 1)
        {
            GameConstants.swordNumber = swordNo;
            // Buttons are indexed from 0 while swords count from 1.
            swordsButton[swordNo - 1].transform.GetChild(1).gameObject.SetActive(true);
        }
        else {
            DecidePrice(swordNo);
            BuySword(swordNo);
        }

    }

    public void startGame()
    {
        loadingScreenObject.SetActive(true);

        Application.LoadLevel("Level1");
    }


    public void backButton()
    {
        main_menu_screen.SetActive(true);
        level_selection.SetActive(false);
        inLevelSelection = false;

        showMainMenuAds();
    }




    public void DecidePrice(int swordNo)
    {
        // Sword 2 costs 600, 3 costs 1000 and 4 costs 1500 coins; other numbers leave swordsPrice
        // as it was.
        switch (swordNo)
        {
            case 2:
                swordsPrice = 600;
                break;
            case 3:
                swordsPrice = 1000;
                break;
            case 4:
                swordsPrice = 1500;
                break;
        }
    }

    void initializeSwordSelection()
    {
        coinsText.text = GameConstants.getCoins().ToString();

        for (int i = 0; i < swordsButton.Length; i++)
        {
            // Owned swords show Equip with their marker hidden, and unowned buttons are left
            // untouched.
            if (GameConstants.getSwordNumber(i + 1) == 1)
            {
                swordsButton[i].transform.GetChild(0).GetComponent<Text>().text = "Equip";
                swordsButton[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }
    public void BuySword(int swordNo)
    {
        // Example: with 1200 coins, sword 3 at 1000 leaves 200 and marks it owned. With fewer
        // coins than the price nothing changes and no message is shown.
        if (swordsPrice <= GameConstants.getCoins())
        {
            GameConstants.setCoins(GameConstants.getCoins() - swordsPrice);
            GameConstants.setSwordNo(swordNo);
            coinsText.text = GameConstants.getCoins().ToString();
            swordsSelection(swordNo);
        }
    }

    //Free Options
    public void RewardedVideoShown()
    {
        // Each finished rewarded video unlocks one more level, counting from 1 if the key is
        // missing, then refreshes the buttons.
        PlayerPrefs.SetInt(GameConstants.unlockedPref,(PlayerPrefs.GetInt (GameConstants.unlockedPref , 1) + 1));
        level_selection_initaliztion();
    }
    public void WatchVideoPressed()
    {
        ConsoliPELDERIXUtills.logScreen("WatchVideoRequested.");

        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    public void RestoreButtonClick()
    {
        PELDERIXInAppPurchases.restorePurchases(this);
    }

    public void unlockAllButtonPressed()
    {
        // SKUS[1] is the unlock-all item and SKUS[0] the remove-ads item, matching
        // PurchaseSuccessful.
        handlerIAPItem(pelderixInApp.SKUS[1].ID);
    }

    public void RemoveAdsButtonPressed()
    {
        handlerIAPItem(pelderixInApp.SKUS[0].ID);
    }

    public void handlerIAPItem(string id)
    {
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }

    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(pelderixInApp.SKUS[0].ID))
        {
            ConsoliPELDERIXUtills.logScreen("Remove Ads In Apps Purchased Successfully");
            ConsoliPELDERIXUtills.removeAds();
            RemoveAdsButton.SetActive(false);
        }
        if (Id.Equals(pelderixInApp.SKUS[1].ID))
        {
            ConsoliPELDERIXUtills.logScreen("Unlock All(Levels) In Apps Purchased Successfully");
            // Setting unlocked to level.Length enables every button, and the refresh then hides
            // the unlock-all and video buttons.
            PlayerPrefs.SetInt(GameConstants.unlockedPref, level.Length);
            level_selection_initaliztion();
        }
    }

    public void PurchaseCanceled(string Id)
    {
        if (pelderixInApp.SKUS[0].ID.Equals(Id))
        {
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }
        if (pelderixInApp.SKUS[1].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        // The purchase sheet closes on any cancel, whether or not the id matched.
        inAppSheet.SetActive(false);
    }

}
