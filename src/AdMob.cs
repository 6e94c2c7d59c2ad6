/*
 * Start reads the stored purchase flag before anything else, so a player who bought ad removal
 * never has the AppLovin SDK initialized or a banner or interstitial requested, and each show
 * method checks noAds again.
 */
using UnityEngine;


public class AdMob : MonoBehaviour
{
    public bool noAds;
    void Start()
    {
        CheckNoAdsBought();
        if (!noAds)
        {
            AppLovin.InitializeSdk();
            RequestBanner();
            RequestInterstitial();
        }
    }
    public void RequestBanner()
    {
        ShowBannerAd();
    }
    public void ShowBannerAd()
    {
        if (!noAds)
        {
            AppLovin.ShowAd(-10000, -40000);
        }
    }
    public void DestroyBannerAd()
    {
        AppLovin.HideAd();
    }
    public void RequestInterstitial()
    {
        AppLovin.PreloadInterstitial(null);
    }

    public void ShowInterstitialAd()
    {
        if (!noAds)
        {
            // An interstitial is shown only if one has finished preloading; otherwise the call
            // does nothing.
            if (AppLovin.HasPreloadedInterstitial(null))
            {
                AppLovin.ShowInterstitial();
            }
        }
    }

    public void CheckNoAdsBought()
    {
        // Only the presence of the NoAds key counts, not its stored value.
        if (PlayerPrefs.HasKey("NoAds"))
        {
            noAds = true;
            Debug.Log("Detected NoAds bought");
            DestroyBannerAd();
        }
    }
}
