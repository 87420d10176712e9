/*
 * Shows a countdown until the next rewarded ad can be watched, then waits for that ad to load.
 * OnEnable caches the localized format string and calls CheckADTime, which derives the remaining
 * milliseconds from ADManager's next reward time and the UTC clock and hands them to ADTimeer.
 * ADTimeer either turns m_bTimerOn on, so that Update repeats the check every frame, or, once the
 * wait is over, shows "Loading..." and starts CheckLoadingAD. Closing an ad grants one hint on
 * REWARD_GET and runs the check again.
 */
using UnityEngine;
using System.Collections;

public class CheckRewardAD : MonoBehaviour 
{
    public GameObject           goWaitAD;
    public UILabel              labWaitTime;

    /// <summary>
    /// True only while a positive wait remains; Update skips all work while it is false.
    /// </summary>
    private bool                m_bTimerOn;
    /// <summary>
    /// Milliseconds left; zero or less means the ad may be requested, and it is clamped to 0 in
    /// that case.
    /// </summary>
    long                        m_lWaitTime;
    string                      m_strTimeBase;
    /// <summary>
    /// Language key that m_strTimeBase was fetched for; Update compares it each frame so a language
    /// switch reloads the format string.
    /// </summary>
    string                      m_strLangkKey;


    void OnEnable()
    {
        m_strLangkKey = FunnyLocalize.GetLangKey();
        m_strTimeBase = FunnyLocalize.GetString( "WAIT_AD" );

        // Cleared first so that the timer runs only if CheckADTime finds time left.
        m_bTimerOn = false;
        CheckADTime();
    }

    void OnDisable()
    {
        // Ends the once-a-second load poll while hidden; OnEnable starts everything over.
        StopAllCoroutines();
    }

    void Update()
    {
        if( m_bTimerOn )
        {
            string      strLang = FunnyLocalize.GetLangKey();
            if( m_strLangkKey != strLang )
            {
                m_strLangkKey = strLang;
                m_strTimeBase = FunnyLocalize.GetString( "WAIT_AD" );
            }

            CheckADTime();

            if( m_lWaitTime <= 0 )
            {
                m_lWaitTime = 0;
                m_bTimerOn  = false;

                labWaitTime.text = "Loading...";
                goWaitAD.SetActive( true );

                StartCoroutine( CheckLoadingAD() );
            }
            else
            {
                labWaitTime.text = string.Format( m_strTimeBase, GameManager.Instance.GetTimeStr( m_lWaitTime ) );
            }
        }
    }

    void CheckADTime()
    {
        long            lNextTime  = ADManager.Instance.GetRewardAdNextTime();
        // Example: next time 1,000,060,000 and now 1,000,000,000 gives 60,000 ms to wait; a next
        // time already in the past gives a negative value, which ADTimeer treats as ready.
        m_lWaitTime      = lNextTime - GameManager.UtcNowMilliseconds;
        
        ADTimeer();
    }

    void ADTimeer()
    {
        if( m_lWaitTime <= 0 )
        {
            m_lWaitTime = 0;
            m_bTimerOn  = false;

            labWaitTime.text = "Loading...";
            goWaitAD.SetActive( true );

            StartCoroutine( CheckLoadingAD() );
        }
        else
        {
            labWaitTime.text = string.Format( m_strTimeBase, GameManager.Instance.GetTimeStr( m_lWaitTime ) );
            if( goWaitAD.activeSelf == false )
            {
                goWaitAD.SetActive( true );
            }
            
            m_bTimerOn = true;
        }
    }

    IEnumerator CheckLoadingAD()
    {
        // Waits one frame before the first status read.
        yield return null;

        // Polls once a second while the ad is NONE or REQUEST; any other status ends the loop.
        while( ADManager.Instance.RewardedADSet.adStatus == AD_STATUS.NONE || 
               ADManager.Instance.RewardedADSet.adStatus == AD_STATUS.REQUEST )
        {
            yield return new WaitForSeconds( 1f );
        }

        // Only LOAD_OK hides the overlay; any other final status leaves "Loading..." on screen.
        if( ADManager.Instance.RewardedADSet.adStatus == AD_STATUS.LOAD_OK )
        {
            goWaitAD.SetActive( false );
        }
    }

    /// <summary>
    /// Passed as the callback to ShowRewardedVideoAd; count is not read here.
    /// </summary>
    public void OnCloseRewardAD( AD_STATUS adStatus, int count )
    {
        if (adStatus == AD_STATUS.REWARD_GET)
        {
            GameManager.Instance.GetHintByAD(1);
        }
        // Runs after every close, rewarded or not, so the panel follows whatever next time
        // ADManager now reports.
        CheckADTime();
    }

    public void OnClickShowAD()
    {
        ADManager.Instance.ShowRewardedVideoAd( new ADManager.OnRewardADReturn( OnCloseRewardAD ) );
    }
}
