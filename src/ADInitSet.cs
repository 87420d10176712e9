/*
 * Serializable Inspector settings for each ad format: per-platform unit IDs, banner size and
 * position, and per-format options. Their hidden fields hold ADManager's runtime state: the loaded
 * ad object, the last view time in Unix milliseconds, and show counters.
 */
using UnityEngine;

[System.Serializable]
public class AdUnitID
{
    public string APP;
    public string Banner;
    public string Interstitial;
    public string RewardVideo;
    public string HouseAd;
}

[System.Serializable]
public class BannerAdSetting
{
    public BannerSize adSize;
    public GoogleMobileAds.Api.AdPosition adPosition;
}

[System.Serializable]
public class InterstitialAdSetting
{
    public bool enable = false;
    /// <summary>
    /// Cooldown in seconds; ADManager multiplies it by 1000 before comparing with ad_view_time.
    /// </summary>
    public int adTerm;

    [HideInInspector]
    public GoogleMobileAds.Api.InterstitialAd mInterstitial;

    [HideInInspector]
    public long ad_view_time = 0;
}

[System.Serializable]
public class RewardedAdSetting
{
    public bool enable = false;
    public int adTerm;
    public int requestAgainSeconds;

    [HideInInspector]
    public AD_STATUS adStatus;

    [HideInInspector]
    public int iRewardCount = 0;

    [HideInInspector]
    public GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;

    [HideInInspector]
    public long ad_view_time = 0;
}

[System.Serializable]
public class HouseAdSetting
{
    public bool enable = false;
    /// <summary>
    /// With value 3, ADManager picks the house ad once iCount reaches 2.
    /// </summary>
    public int adTermCount;

    [HideInInspector]
    public GoogleMobileAds.Api.InterstitialAd mHouse;

    [HideInInspector]
    public int iCount = 0;
}
