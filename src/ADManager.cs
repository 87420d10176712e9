/*
 * Persistent singleton that drives Google Mobile Ads banners, interstitials, house interstitials
 * and rewarded videos. InitAD restores cooldown times and counters from PlayerPrefs, initializes
 * the SDK with the platform app ID and starts loading each enabled format; the Show methods read
 * the ad objects it creates. Each Show call stores one caller callback. SDK close events lead to
 * coroutines that wait until the app is unpaused, record the view time and counters, invoke the
 * callback once and request a fresh ad. Interstitial and house ads share one cooldown, and a
 * persisted counter decides when the house ad replaces the interstitial.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class ADManager : MonoSingleton<ADManager>
{
    /// <summary>
    /// PlayerPrefs keys; times are saved with SetString because PlayerPrefs has no long setter.
    /// </summary>
    private const string INTER_AD_TIME = "INTER_AD_TIME";
    private const string REWARD_AD_TIME = "REWARD_AD_TIME";
    private const string HOUSE_AD_COUNT = "HOUSE_AD_COUNT";
    private const string INTER_FREE_COUNT = "INTER_FREE_COUNT";

    [Space(10f)]
    [Header("Others Setting")]
    public int InterstitialFreeCount;

    [Space(10f)]
    [Header("Admob Setting - Android")]
    public AdUnitID Android_Unit_ID;
    [Space(10f)]
    [Header("Admob Setting - iOS")]
    public AdUnitID IOS_Unit_ID;

    [Space(10f)]
    [Header("Banner AD")]
    public BannerAdSetting bannerAdSet;

    [Space(10f)]
    [Header("Interstitial AD")]
    public InterstitialAdSetting InterstitialADSet;

    [Space(10f)]
    [Header("House Interstitial AD")]
    public HouseAdSetting HouseADSet;

    [Space(10f)]
    [Header("Rewarded Video AD")]
    public RewardedAdSetting RewardedADSet;

    public bool EnableTest = false;
    /// <summary>
    /// Upper-cased device identifier when EnableTest is set, else empty; added as a test device to
    /// interstitial, house and rewarded requests.
    /// </summary>
    private string TEST_DEVICE;

    //ADInit
    private bool m_bIsInit = false;
    
    //Banner
    private bool m_bBannerLoaded = false;
    private BannerView mBannerView;

    //Bool
    private bool m_bIsADFree = false;
    private int m_iInterstitialFreeCount = 0;

    //Interstitial AD
    public delegate void OnInterstitialADReturn();
    /// <summary>
    /// Only one pending interstitial callback exists; a new Show call replaces it and it is cleared
    /// after it runs.
    /// </summary>
    private OnInterstitialADReturn onInterstitialADReturn;

    //Reward AD
    public delegate void OnRewardADReturn(AD_STATUS adStatus, int rewardCount);
    private OnRewardADReturn onRewardADReturn;

    //Pause AD
    private bool m_bPause = false;
    /// <summary>
    /// Set when an ad is shown, so the close path reloads the same kind of ad.
    /// </summary>
    private bool m_bIsHouseAD = false;

    //Time
    public static long NowMilliseconds
    {
        // Milliseconds since the Unix epoch in UTC, the unit of every stored view time.
        get { return (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds; }
    }

    void Awake()
    {
        m_bIsADFree = false;

        if (this.EnableTest == true)
            this.TEST_DEVICE = SystemInfo.deviceUniqueIdentifier.ToUpper();
        else
            this.TEST_DEVICE = "";

        DontDestroyOnLoad(this.gameObject);
    }

    void CheckADTime()
    {
        if (InterstitialADSet.enable)
        {
            var interAdTime = PlayerPrefs.GetString(INTER_AD_TIME, null);
            if (!string.IsNullOrEmpty(interAdTime))
                InterstitialADSet.ad_view_time = long.Parse(interAdTime);
            else
            {
                // With no stored time, the time is backdated by one cooldown so the first ad is
                // allowed at once. Example: adTerm 60 stores now minus 60000, giving dif 60, which
                // passes 60 >= adTerm.
                var ms = NowMilliseconds - (InterstitialADSet.adTerm * 1000);
                SetInterAdTime(ms);
            }
        }

        if (RewardedADSet.enable)
        {
            var rewardAdTime = PlayerPrefs.GetString(REWARD_AD_TIME, null);
            if (!string.IsNullOrEmpty(rewardAdTime))
                RewardedADSet.ad_view_time = long.Parse(rewardAdTime);
            else
            {
                var ms = NowMilliseconds - (RewardedADSet.adTerm * 1000);
                SetRewardAdTime(ms);
            }
        }

        if (HouseADSet.enable)
        {
            // -1 marks a missing key; a new install starts the counter at 0.
            var iCount = PlayerPrefs.GetInt(HOUSE_AD_COUNT, -1);
            if (iCount >= 0)
                HouseADSet.iCount = iCount;
            else
                SetHousAdCount(0);
        }

        // Seeds the free allowance only when no value is stored yet, else restores it.
        int iTemp = PlayerPrefs.GetInt(INTER_FREE_COUNT, -1);
        if (iTemp == -1)
            SetInterFreeCount(InterstitialFreeCount);
        else
            m_iInterstitialFreeCount = iTemp;
    }

    //InterstitialAd
    void SetInterAdTime(long adTime)
    {
        InterstitialADSet.ad_view_time = adTime;
        PlayerPrefs.SetString(INTER_AD_TIME, adTime+"");
    }
    bool IsEnableInterADTime()
    {
        if (!InterstitialADSet.enable)
            return false;

        // Elapsed whole seconds, truncated. Example: 59999 ms gives 59, which still fails a 60
        // second term.
        int dif = (int)((NowMilliseconds - InterstitialADSet.ad_view_time) / 1000);
        return dif >= InterstitialADSet.adTerm;
    }
    bool IsEnableInterAD()
    {
        var bDelayTime = IsEnableInterADTime();
        // The || short-circuits, so IsLoaded is reached only after the cooldown check passes, and
        // that check requires InterstitialADSet.enable.
        if (!bDelayTime || m_bIsADFree || !InterstitialADSet.mInterstitial.IsLoaded())
            return false;
        
        return true;
    }
    bool IsEnableHouseAD()
    {
        // House ads reuse the interstitial cooldown, so they never pass while the interstitial
        // format is disabled.
        var bDelayTime = IsEnableInterADTime();
        if (!bDelayTime || m_bIsADFree || !HouseADSet.mHouse.IsLoaded())
            return false;

        return true;
    }

    //RewardedAd
    void SetRewardAdTime(long adTime)
    {
        RewardedADSet.ad_view_time = adTime;
        PlayerPrefs.SetString(REWARD_AD_TIME, adTime + "");
    }
    public long GetRewardAdTime()
    {
        return RewardedADSet.ad_view_time;
    }
    public long GetRewardAdNextTime()
    {
        // Example: view time 1,000,000 with adTerm 30 gives 1,030,000. Callers compare this with
        // NowMilliseconds, because ShowRewardedVideoAd itself does not check the cooldown.
        return RewardedADSet.ad_view_time + (RewardedADSet.adTerm * 1000);
    }

    //HouseAd
    public void SetHousAdCount(int count)
    {
        HouseADSet.iCount = count;
        PlayerPrefs.SetInt(HOUSE_AD_COUNT, HouseADSet.iCount);
    }

    public void SetInterFreeCount(int count)
    {
        // Negative values are clamped to 0, so a decrement never goes below zero.
        if (count < 0)
            count = 0;

        m_iInterstitialFreeCount = count;
        PlayerPrefs.SetInt(INTER_FREE_COUNT, m_iInterstitialFreeCount);
    }

    void OnApplicationQuit()
    {
        DestroyBanner();
        DestroyInterstitial();
        DestroyRewardVideo();
    }

    void OnApplicationPause(bool pause)
    {
        // Lets WaitEndInterstitial and WaitEndRewardedAD delay callbacks until the app is back in
        // the foreground.
        m_bPause = pause;
    }

    public void InitAD()
    {
        // Repeat calls return early, so handlers are not subscribed twice to the shared rewarded
        // instance.
        if (m_bIsInit)
            return;              

        CheckADTime();

        //params : appID
        string appId = (Application.platform == RuntimePlatform.IPhonePlayer ? IOS_Unit_ID : Android_Unit_ID).APP;
        MobileAds.Initialize(appId);

        //Interstitial AD
        if (InterstitialADSet.enable)
            RequestInterstitial();

        if (RewardedADSet.enable)
        {
            this.RewardedADSet.adStatus = AD_STATUS.NONE;

            // The handlers are attached before the first RequestRewardedVideo call, so the load
            // result reaches them.
            this.RewardedADSet.rewardBasedVideo = RewardBasedVideoAd.Instance;
            this.RewardedADSet.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
            this.RewardedADSet.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
            this.RewardedADSet.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
            this.RewardedADSet.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
            this.RewardedADSet.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            this.RewardedADSet.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
            this.RewardedADSet.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

            RequestRewardedVideo();
        }

        //House AD
        if (HouseADSet.enable)
            RequestHouse();

        m_bIsInit = true;
    }

    public void SetADFree(bool bIsFreeAD)
    {
        m_bIsADFree = bIsFreeAD;
        // The banner is removed for either value; passing false does not bring it back until
        // ShowBanner is called again.
        DestroyBanner();
    }

    //Banner AD
    public void ShowBanner()
    {
        if (!m_bIsADFree)
            RequestBanner();
    }

    void DestroyBanner()
    {
        if (mBannerView != null)
        {
            mBannerView.Destroy();
            mBannerView = null;
        }
    }

    //Interstitial AD
    public void ShowInterstitialAd(OnInterstitialADReturn interstitialReturn = null)
    {
        // Any earlier callback is dropped without being invoked.
        if (onInterstitialADReturn != null)
            onInterstitialADReturn = null;

        onInterstitialADReturn = interstitialReturn;

        var bIsHouse = false;
        if (HouseADSet.enable)
        {
            // The counter advances once per shown ad. Example: adTermCount 3 shows interstitials
            // at counts 0 and 1, the house ad at 2, and then (2+1)%3 resets it to 0.
            if (HouseADSet.iCount >= HouseADSet.adTermCount - 1 && this.IsEnableHouseAD())
                bIsHouse = true;
        }

        if (bIsHouse)   //House
        {
            // A free skip uses up one allowance and fires the callback through the close path with
            // false, so the cooldown and house counter stay unchanged.
            if(m_iInterstitialFreeCount > 0)
            {
                SetInterFreeCount(m_iInterstitialFreeCount - 1);
                OnCloseInterstitial(false);
            }
            else
            {
                this.m_bIsHouseAD = true;
                HouseADSet.mHouse.Show();
            }
        }
        else            //Interstital
        {
            if(this.IsEnableInterAD())
            {
                if (m_iInterstitialFreeCount > 0)
                {
                    SetInterFreeCount(m_iInterstitialFreeCount - 1);
                    OnCloseInterstitial(false);
                }
                else
                {
                    this.m_bIsHouseAD = false;
                    InterstitialADSet.mInterstitial.Show();
                }
            }
            else
                OnCloseInterstitial(false);
        }
    }

    void DestroyInterstitial()
    {
        if (InterstitialADSet.mInterstitial != null)
        {
            InterstitialADSet.mInterstitial.Destroy();
            InterstitialADSet.mInterstitial = null;
        }
    }

    void OnCloseInterstitial(bool bShowAd)
    {
        StartCoroutine(WaitEndInterstitial(bShowAd));
    }

    IEnumerator WaitEndInterstitial(bool bShowAD)
    {
        // Polls each frame until resumed, so the callback never runs while the app is paused.
        while (m_bPause)
            yield return new WaitForEndOfFrame();

        if (bShowAD)
        {
            // Only a real close (true from the SDK handlers) restarts the shared cooldown and
            // advances the house counter.
            SetInterAdTime(NowMilliseconds);

            if (HouseADSet.enable)
            {
                var count = (HouseADSet.iCount+1) % HouseADSet.adTermCount;
                SetHousAdCount(count);
            }
        }
        
        if (onInterstitialADReturn != null)
            onInterstitialADReturn();
        onInterstitialADReturn = null;

        // m_bIsHouseAD was set when the ad was shown; that format's object is rebuilt and
        // reloaded.
        if (this.m_bIsHouseAD)
            RequestHouse();
        else
            RequestInterstitial();
    }

    //House Interstitial AD
    void DestroyHouse()
    {
        if (HouseADSet.mHouse != null)
        {
            HouseADSet.mHouse.Destroy();
            HouseADSet.mHouse = null;
        }
    }

    //Rewarded Video AD
    public void ShowRewardedVideoAd(OnRewardADReturn rewardADReturn = null)
    {
        if (onRewardADReturn != null)
            onRewardADReturn = null;

        // The count is reset here, so a close without a reward event reports 0.
        RewardedADSet.iRewardCount = 0;
        onRewardADReturn = rewardADReturn;

        // If nothing is loaded, the callback receives the current status, for example REQUEST or
        // LOAD_FAIL, with count 0, and a new load starts.
        if (RewardedADSet.rewardBasedVideo.IsLoaded())
        {
            RewardedADSet.adStatus = AD_STATUS.SHOW_AD;
            RewardedADSet.rewardBasedVideo.Show();
        }
        else
            this.OnCloseRewardAD();
    }

    void DestroyRewardVideo()
    {
        if (RewardedADSet.rewardBasedVideo != null)
            RewardedADSet.rewardBasedVideo = null;
    }

    void OnCloseRewardAD()
    {
        StartCoroutine(WaitEndRewardedAD());
    }

    IEnumerator WaitEndRewardedAD()
    {
        while (m_bPause)
            yield return new WaitForEndOfFrame();

        // Only a granted reward restarts the rewarded cooldown; a closed or failed view leaves it
        // unchanged.
        if (RewardedADSet.adStatus == AD_STATUS.REWARD_GET)
            SetRewardAdTime(NowMilliseconds);

        if (onRewardADReturn != null)
            onRewardADReturn(RewardedADSet.adStatus, RewardedADSet.iRewardCount);
        onRewardADReturn = null;
        // The callback has already seen the final status before this request resets it to REQUEST.
        RequestRewardedVideo();
    }

    IEnumerator ReRequestRewardAD()
    {
        // Waits requestAgainSeconds before retrying; this is started only from the load-failure
        // handler.
        yield return new WaitForSeconds(RewardedADSet.requestAgainSeconds);

        RequestRewardedVideo();
    }

    /*
     * Admob Request
     */
    //Banner AD
    private void RequestBanner()
    {
        // No banner is requested in the macOS editor.
        if (Application.platform == RuntimePlatform.OSXEditor)
            return;

        string unitId = (Application.platform == RuntimePlatform.IPhonePlayer ? this.IOS_Unit_ID : this.Android_Unit_ID).Banner;

        // The previous banner is destroyed first, so at most one BannerView exists.
        DestroyBanner();

        //General AD Size
        if (bannerAdSet.adSize == BannerSize.Banner)
            mBannerView = new BannerView(unitId, AdSize.Banner, bannerAdSet.adPosition);
        else if (bannerAdSet.adSize == BannerSize.MediumRectangle)
            mBannerView = new BannerView(unitId, AdSize.MediumRectangle, bannerAdSet.adPosition);
        else if (bannerAdSet.adSize == BannerSize.IABBanner)
            mBannerView = new BannerView(unitId, AdSize.IABBanner, bannerAdSet.adPosition);
        else if (bannerAdSet.adSize == BannerSize.Leaderboard)
            mBannerView = new BannerView(unitId, AdSize.Leaderboard, bannerAdSet.adPosition);
        else if (bannerAdSet.adSize == BannerSize.SmartBanner)
            mBannerView = new BannerView(unitId, AdSize.SmartBanner, bannerAdSet.adPosition);
        else if (bannerAdSet.adSize == BannerSize.FullWidth)
        {
            // Screen pixels divided by dpi/160 give the width in density-independent units, passed
            // as the AdSize width. Example: 1080 px at 480 dpi gives 360.
            int adHeight = Mathf.RoundToInt(Screen.width / (Screen.dpi / 160f));
            AdSize ad = new AdSize(adHeight, AdSize.Banner.Height);
            mBannerView = new BannerView(unitId, ad, bannerAdSet.adPosition);
        }

        //AddEvent - AD Loaded
        this.mBannerView.OnAdLoaded += this.HandleOnBannerLoaded;
        this.mBannerView.OnAdFailedToLoad += this.HandleOnBannerFailedToLoad;

        AdRequest request = new AdRequest.Builder().Build();
        this.mBannerView.LoadAd(request);
    }

    public void HandleOnBannerLoaded(object sender, System.EventArgs args)
    {

    }

    public void HandleOnBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }

    //Interstitial AD
    private void RequestInterstitial()
    {
        string unitId = (Application.platform == RuntimePlatform.IPhonePlayer ? this.IOS_Unit_ID : this.Android_Unit_ID).Interstitial;

        // The old object is destroyed first, so its handlers no longer fire for the new load.
        DestroyInterstitial();
        InterstitialADSet.mInterstitial = new InterstitialAd(unitId);

        //AddEvent
        this.InterstitialADSet.mInterstitial.OnAdLoaded += this.HandleOnAdLoaded;
        this.InterstitialADSet.mInterstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        this.InterstitialADSet.mInterstitial.OnAdOpening += this.HandleOnAdOpening;
        this.InterstitialADSet.mInterstitial.OnAdClosed += this.HandleOnAdClosed;
        this.InterstitialADSet.mInterstitial.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice(TEST_DEVICE)
            .Build();
        InterstitialADSet.mInterstitial.LoadAd(request);
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {

    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }

    public void HandleOnAdOpening(object sender, System.EventArgs args)
    {

    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        // true marks that an ad was actually shown, so the cooldown and house counter update.
        OnCloseInterstitial(true);
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {

    }

    //House AD
    private void RequestHouse()
    {
        string unitId = (Application.platform == RuntimePlatform.IPhonePlayer ? this.IOS_Unit_ID : this.Android_Unit_ID).HouseAd;

        DestroyHouse();
        HouseADSet.mHouse = new InterstitialAd(unitId);

        //AddEvent
        this.HouseADSet.mHouse.OnAdClosed += this.HandleOnHouseAdClosed;

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice(TEST_DEVICE)
            .Build();
        HouseADSet.mHouse.LoadAd(request);
    }

    public void HandleOnHouseAdClosed(object sender, System.EventArgs args)
    {
        OnCloseInterstitial(true);
    }

    //Rewarded Video AD
    private void RequestRewardedVideo()
    {
        string unitId = (Application.platform == RuntimePlatform.IPhonePlayer ? this.IOS_Unit_ID : this.Android_Unit_ID).RewardVideo;
        // The status stays REQUEST until the loaded or failed handler changes it.
        RewardedADSet.adStatus = AD_STATUS.REQUEST;

        AdRequest request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .AddTestDevice(TEST_DEVICE)
                .Build();

        // The rewarded instance is shared, so the unit ID is passed with each request.
        RewardedADSet.rewardBasedVideo.LoadAd(request, unitId);
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        RewardedADSet.adStatus = AD_STATUS.LOAD_OK;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        RewardedADSet.adStatus = AD_STATUS.LOAD_FAIL;
        // A value of 0 disables retries, and the status stays LOAD_FAIL until the next close or
        // Show triggers a request.
        if (RewardedADSet.requestAgainSeconds > 0)
            StartCoroutine(ReRequestRewardAD());
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {

    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {

    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        OnCloseRewardAD();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The cast truncates. Example: an Amount of 0.5 becomes 0 and gives REWARD_ERR.
        RewardedADSet.iRewardCount = (int)args.Amount;
        if (RewardedADSet.iRewardCount > 0)
            RewardedADSet.adStatus = AD_STATUS.REWARD_GET;          
        else
            RewardedADSet.adStatus = AD_STATUS.REWARD_ERR;
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {

    }
}
