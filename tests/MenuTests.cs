/*
 * Exercises the main menu handler. Each test starts a fresh menu through Play.Menu, calls its
 * button methods, and checks which panels are active, what PlayerPrefs and coins hold and what the
 * console captured for music, ads and opened links. The tests cover level selection, the sword
 * shop, quality settings, links, rewarded videos and in-app purchases. A purchase is simulated by
 * adding its SKU ID to PELDERIXInAppPurchases.bought before the button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuStartPicksPrivacyLinkPlaysMusicAndShowsLoadingScreen()
    {
        Menus_Script_Handler menu = null;
        string printed = Play.Printed(() => menu = Play.Menu());

        // On start the menu takes entry 1 of both temp_privacyLink and privacyIcons, turns hints
        // on and shows the banner without any interstitial.
        Assert.Equal(menu.temp_privacyLink[1], menu.privacyLink);
        Assert.Same(menu.privacyIcons[1], menu.privacyButton.sprite);
        Assert.True(Hint_Populate_Data.enableHints);
        Assert.Equal(menu.aboutUs_text, menu.aboutUs_Text_UI.text);
        Assert.True(menu.aboutUsButton.activeSelf);
        Assert.False(menu.noAbout_US_MoreApps.activeSelf);
        Assert.True(menu.RemoveAdsButton.activeSelf);
        Assert.Contains("playing menu music, looped", printed);
        Assert.Contains("showing banner", printed);
        Assert.DoesNotContain("interstitial", printed);
        // activeInHierarchy is checked first because the screen must actually be visible. After 3
        // seconds it has been switched off.
        Assert.True(menu.loadingScreenObject.activeInHierarchy);
        Scenes.Wait(3);
        Assert.False(menu.loadingScreenObject.activeSelf);
    }

    [Fact]
    public void LevelSelectionOpensUnlockedLevelsAndBackKeyReturns()
    {
        Menus_Script_Handler menu = Play.Menu();
        // With 2 levels unlocked, level buttons 0 and 1 are usable and button 2 is locked. A
        // locked button shows its first child and an unlocked one hides it.
        PlayerPrefs.SetInt(GameConstants.unlockedPref, 2);
        menu.playButton();

        Assert.True(menu.level_selection.activeSelf);
        Assert.False(menu.main_menu_screen.activeSelf);
        Assert.True(menu.level[1].GetComponent<Button>().interactable);
        Assert.False(menu.level[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(menu.level[2].GetComponent<Button>().interactable);
        Assert.True(menu.level[2].transform.GetChild(0).gameObject.activeSelf);

        // The first Escape leaves level selection for the main menu; a second Escape on the main
        // menu shows the exit interstitial.
        Play.Key(KeyCode.Escape);
        Assert.True(menu.main_menu_screen.activeSelf);
        Assert.False(menu.level_selection.activeSelf);
        Assert.Contains("showing exit interstitial", Play.Printed(() => Play.Key(KeyCode.Escape)));
    }

    [Fact]
    public void MenuAdShowsOnlyWhileChartBoastPartIsOne()
    {
        Menus_Script_Handler menu = Play.Menu();
        menu.playButton();
        // With ChartBoastPart unset, the back button shows no ad. When it is set to 1, the back
        // button calls the first ad and resets the pref to 0. With the pref set to 1 again, the
        // next back press calls the second ad.
        Assert.DoesNotContain("interstitial", Play.Printed(menu.backButton));

        PlayerPrefs.SetInt("ChartBoastPart", 1);
        menu.playButton();
        Assert.Contains("Calling 1st", Play.Printed(menu.backButton));
        Assert.Equal(0, PlayerPrefs.GetInt("ChartBoastPart"));
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        Assert.Contains("Calling 2nd", Play.Printed(menu.backButton));
    }

    [Fact]
    public void PlayLevelLoadsLevel1AtOnceOrAfterTheSwordDialog()
    {
        Menus_Script_Handler menu = Play.Menu();
        // Level 2 loads scene Level1 straight away and stores the selection. Level 3 stays on
        // MainMenu with the sword dialog open and loads only after startGame.
        menu.PlayLevel(2);
        Play.Frame();
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.selectedPref));

        menu = Play.Menu();
        menu.PlayLevel(3);
        Play.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(menu.swordSelectionDialogue.activeSelf);
        menu.startGame();
        Play.Frame();
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.selectedPref));
    }

    [Fact]
    public void SwordShopBuysWithEnoughCoinsAndEquips()
    {
        Menus_Script_Handler menu = Play.Menu();
        // 600 coins buy sword 2 exactly, leaving 0, and the coin text follows. swordsButton index
        // is the sword number minus 1. A bought sword's label reads Equip, and the button's second
        // child marks the equipped sword, so the mark moves when sword 1 is chosen.
        GameConstants.setCoins(600);
        menu.PlayLevel(3);
        Assert.Equal("Equip", menu.swordsButton[0].transform.GetChild(0).GetComponent<Text>().text);

        menu.swordsSelection(2);
        Assert.Equal(0, GameConstants.getCoins());
        Assert.Equal("0", menu.coinsText.text);
        Assert.Equal(2, GameConstants.swordNumber);
        Assert.Equal("Equip", menu.swordsButton[1].transform.GetChild(0).GetComponent<Text>().text);
        Assert.True(menu.swordsButton[1].transform.GetChild(1).gameObject.activeSelf);

        menu.swordsSelection(1);
        Assert.Equal(1, GameConstants.swordNumber);
        Assert.False(menu.swordsButton[1].transform.GetChild(1).gameObject.activeSelf);
        Assert.True(menu.swordsButton[0].transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void SwordPricesAndNotEnoughCoins()
    {
        Menus_Script_Handler menu = Play.Menu();
        // Sword 3 costs 1000, so 2499 leaves 1499. Sword 4's label shows a price of 1500, one more
        // than is left, so it is neither bought nor equipped and sword 3 stays equipped.
        GameConstants.setCoins(2499);
        menu.swordsSelection(3);
        Assert.Equal(1499, GameConstants.getCoins());
        Assert.Equal(3, GameConstants.swordNumber);

        menu.swordsSelection(4);
        Assert.Equal(1499, GameConstants.getCoins());
        Assert.Equal(0, GameConstants.getSwordNumber(4));
        Assert.Equal(3, GameConstants.swordNumber);
        Assert.Equal("1500", menu.swordsButton[3].transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void SettingsSetQualityAndAboutUsOpensAndCloses()
    {
        Menus_Script_Handler menu = Play.Menu();
        menu.settingsDialoug(true);
        Assert.True(menu.settings_Dialoug.activeSelf);
        // Options 1, 2 and 3 map to quality levels 1, 3 and 5. Antialiasing of 2 is set only for
        // option 3, and only the matching check mark is shown.
        int[] levels = { 1, 3, 5 };
        GameObject[] checks = { menu.lowCheck, menu.mediumCheck, menu.highCheck };
        for (int option = 1; option <= 3; option++)
        {
            menu.changeQuality_Settings(option);
            Assert.Equal(levels[option - 1], QualitySettings.GetQualityLevel());
            Assert.Equal(option == 3 ? 2 : 0, QualitySettings.antiAliasing);
            for (int i = 0; i < 3; i++)
                Assert.Equal(i == option - 1, checks[i].activeSelf);
        }
        menu.settingsDialoug(false);
        Assert.False(menu.settings_Dialoug.activeSelf);

        menu.aboutUsDialoug(true);
        Assert.True(menu.aboutUs_Dialoug.activeSelf);
        menu.aboutUsDialoug(false);
        Assert.False(menu.aboutUs_Dialoug.activeSelf);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Menus_Script_Handler menu = Play.Menu();
        string printed = Play.Printed(() =>
        {
            menu.privacyPolicy();
            menu.visitFacebook();
            menu.visitYoutube();
            menu.visitTwitter();
            menu.visitGooglePlus();
            menu.rateUSButton();
            menu.moreAppsButton();
        });
        // The addresses are listed in the same order as the calls above; each must appear after
        // "opening" in the captured output.
        string[] addresses = { menu.temp_privacyLink[1], menu.fb_Link, menu.youTube_Link, menu.twitterLink,
            menu.gPlus_Link, ConsoliAds.Instance.RateUsURL(), ConsoliAds.Instance.MoreFunURL() };
        foreach (string address in addresses)
            Assert.Contains("opening " + address, printed);
    }

    [Fact]
    public void RewardedVideoUnlocksOneLevelAndButtonsHideAtTheEnd()
    {
        Menus_Script_Handler menu = Play.Menu();
        menu.playButton();
        // On a fresh save one video leaves unlocked at 2 and makes level button 1 usable, and the
        // watch-video button stays available.
        menu.WatchVideoPressed();
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.unlockedPref));
        Assert.True(menu.level[1].GetComponent<Button>().interactable);
        Assert.True(menu.watchVideoButton.activeSelf);

        // Starting from 4, a video opens level button 4. At that point both the watch-video and
        // unlock-all buttons are hidden.
        PlayerPrefs.SetInt(GameConstants.unlockedPref, 4);
        menu.WatchVideoPressed();
        Assert.True(menu.level[4].GetComponent<Button>().interactable);
        Assert.False(menu.watchVideoButton.activeSelf);
        Assert.False(menu.unlockAllButton.activeSelf);
    }

    [Fact]
    public void BoughtItemsRemoveAdsAndUnlockAllLevels()
    {
        Menus_Script_Handler menu = Play.Menu();
        menu.playButton();
        // SKU 0 removes ads, and this survives a scene restart: no banner is shown and the new
        // menu also hides the button. Restoring with SKU 1 also bought sets unlocked to 5 and
        // makes every level button usable.
        PELDERIXInAppPurchases.bought.Add(menu.pelderixInApp.SKUS[0].ID);
        menu.RemoveAdsButtonPressed();
        Assert.False(menu.RemoveAdsButton.activeSelf);
        Assert.Contains("no banner", Play.Printed(() => Scenes.Start()));
        menu = Play.Find<Menus_Script_Handler>();
        Assert.False(menu.RemoveAdsButton.activeSelf);

        PELDERIXInAppPurchases.bought.Add(menu.pelderixInApp.SKUS[1].ID);
        menu.RestoreButtonClick();
        Assert.Equal(5, PlayerPrefs.GetInt(GameConstants.unlockedPref));
        Assert.All(menu.level, level => Assert.True(level.GetComponent<Button>().interactable));
        Assert.False(menu.unlockAllButton.activeSelf);
    }

    [Fact]
    public void UnpaidPurchaseIsCanceledAndClosesTheSheet()
    {
        Menus_Script_Handler menu = Play.Menu();
        // With nothing bought, pressing unlock all closes the sheet and changes nothing. Remove
        // ads and restore likewise leave RemoveAds at 0 and its button shown.
        menu.inAppSheet.SetActive(true);
        menu.unlockAllButtonPressed();
        Assert.False(menu.inAppSheet.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.unlockedPref));

        menu.RemoveAdsButtonPressed();
        menu.RestoreButtonClick();
        Assert.True(menu.RemoveAdsButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
    }
}
