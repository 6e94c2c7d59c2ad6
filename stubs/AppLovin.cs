// Stand-in for the AppLovin ad SDK: no ad is shown; it keeps whether a banner shows and whether an
// interstitial is loaded, and logs each action.
using UnityEngine;

public static class AppLovin
{
    public static bool BannerShown { get; private set; }
    public static bool InterstitialLoaded { get; private set; }

    public static void InitializeSdk()
    {
        Debug.Log("AppLovin: initialized");
    }

    public static void ShowAd(float x, float y)
    {
        BannerShown = true;
        Debug.Log("AppLovin: banner shown");
    }

    public static void HideAd()
    {
        BannerShown = false;
        Debug.Log("AppLovin: banner hidden");
    }

    public static void PreloadInterstitial(string zoneId)
    {
        InterstitialLoaded = true;
        Debug.Log("AppLovin: interstitial loaded");
    }

    public static bool HasPreloadedInterstitial(string zoneId)
    {
        return InterstitialLoaded;
    }

    // Showing an interstitial uses it up.
    public static void ShowInterstitial()
    {
        InterstitialLoaded = false;
        Debug.Log("AppLovin: interstitial shown");
    }
}
