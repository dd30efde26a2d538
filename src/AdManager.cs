/*
 * Runs the game's interstitial and video ads. Awake stores the first instance in the static
 * Instance. Start initializes Unity Ads and requests a first AdMob interstitial. The
 * m_IsNeedRequestInterstitial flag lets only one interstitial load run at a time: it is cleared
 * when a request starts and set again when a load fails, when the ad is shown, or when it is
 * closed. Closing an ad loads the next one straight away. Video ads go directly through the Unity
 * Ads Advertisement API.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    /// <summary>
    ///   用于判断是否开启广告
    /// </summary>
    public bool CanPlay = true;
    /// <summary>
    /// GoogleMobile
    /// </summary>
    private bool m_IsNeedRequestInterstitial = true;
    private InterstitialAd m_Interstitial;
    
    //  MaxMobile
    private static string Appkey = "YOUR_APP_KEY";
    private static string ChannelId = "Google Play";

	// Use this for initialization
	void Awake ()
    {
        // A second AdManager logs an error and leaves Instance pointing at the first one; it is
        // not destroyed, so its own Start still runs.
        if (Instance != null)
        {
            Debug.LogError("More than one AdManager found in the scene");
            return;
        }
        Instance = this;
    }
	
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        m_IsNeedRequestInterstitial = true;
        RequestInterstitial();
    }

    #region GoogleMobile

    private void RequestInterstitial()
    {
        // This works as a one-request latch. The flag is cleared before the load starts, so calls
        // from IsInterstitialReady while an ad is still loading return here instead of replacing
        // that ad.
        if (!m_IsNeedRequestInterstitial)
            return;
        m_IsNeedRequestInterstitial = false;

        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

        if (m_Interstitial != null)
        {
            // Unsubscribing before Destroy stops the discarded ad's events from re-arming the flag
            // or starting another load.
            m_Interstitial.AdFailedToLoad -= InterstitialAdFailedToLoad;
            m_Interstitial.AdClosed -= InterstitialAdClosed;
            m_Interstitial.Destroy();
            m_Interstitial = null;
        }
        // Initialize an InterstitialAd.
        this.m_Interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        this.m_Interstitial.AdFailedToLoad += InterstitialAdFailedToLoad;
        this.m_Interstitial.AdClosed += InterstitialAdClosed;

        // Load an interstitial ad.
        AdRequest request = new AdRequest.Builder().Build();
        this.m_Interstitial.LoadAd(request);
    }

    private void InterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        // This only re-arms the flag. The retry waits for the next ShowInterstitial or
        // IsInterstitialReady call, so repeated failures do not loop.
        m_IsNeedRequestInterstitial = true;
    }

    private void InterstitialAdClosed(object sender, EventArgs e)
    {
        m_IsNeedRequestInterstitial = true;
        RequestInterstitial();
    }

    public void ShowInterstitial()
    {
        if(IsInterstitialReady())
        {
            this.m_Interstitial.Show();
            m_IsNeedRequestInterstitial = true;
            //DC
            HEGspKit.DC101("ads","display_banner_ads",string.Empty);
        }
        else if(m_IsNeedRequestInterstitial)
        {
            RequestInterstitial();
        }
        
    }

    public bool IsInterstitialReady()
    {
        bool result = (m_Interstitial != null && m_Interstitial.IsLoaded());
        if (!result)
            RequestInterstitial();
        return result;
    }

    #endregion

    #region  UnityMobileVideo

    /// <summary>
    /// 视频是否准备播放
    /// </summary>
    /// <returns></returns>
    public bool IsVideoReady()
    {

        return Advertisement.IsReady();
    }
    /// <summary>
    /// 播放视频
    /// </summary>
    /// <param name="options"></param>
    public void ShowAdVideo(ShowOptions options)
    {
        if (IsVideoReady())
            Advertisement.Show(options);

    }

    #endregion
}
