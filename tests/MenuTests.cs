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
        Assert.True(menu.loadingScreenObject.activeInHierarchy);
        Scenes.Wait(3);
        Assert.False(menu.loadingScreenObject.activeSelf);
    }
}
