// Stand-in for the ads service, which can't be had here: each call prints what the player would be
// shown. Once ads are removed, no banner or interstitial shows.
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;

    public static event Action onRewardedVideoAdShownEvent;

    // The store's addresses of this game's rating page and of the maker's other games.
    public string rateUsURL, moreFunURL;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LogScreen(string screen)
    {
        ConsoliPELDERIXUtills.logScreen(screen);
    }

    public string RateUsURL()
    {
        return rateUsURL;
    }

    public string MoreFunURL()
    {
        return moreFunURL;
    }

    internal void rewardedVideoShown()
    {
        if (onRewardedVideoAdShownEvent != null)
            onRewardedVideoAdShownEvent();
    }
}

public static class ConsoliPELDERIXUtills
{
    public static void logScreen(string screen)
    {
        Debug.Log("Ads: screen \"" + screen + "\"");
    }

    static void show(string ad)
    {
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
            Debug.Log("Ads: no " + ad + ", ads are removed");
        else
            Debug.Log("Ads: showing " + ad);
    }

    public static void showBanner()
    {
        show("banner");
    }

    public static void hideBanner()
    {
        Debug.Log("Ads: banner hidden");
    }

    public static void showAd(int placement)
    {
        show("interstitial " + placement);
    }

    public static void showExitAd()
    {
        show("exit interstitial");
    }

    public static void showRewardedVideo()
    {
        Debug.Log("Ads: showing rewarded video");
        ConsoliAds.Instance.rewardedVideoShown();
    }

    public static void removeAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
    }
}
