/*
 * Android AdMob back end. Init registers the banner unit with the controller and the interstitial
 * unit with the client, then requests an interstitial, while two event handlers maintain a ready
 * flag. The banner is created bottom-centered on the first Open and reused after that. OpenPopup
 * shows the interstitial only when the flag says one is loaded; otherwise it requests another
 * load.
 */
using UnityEngine;

public class AndAdMob : AdMobBase
{
 
    GoogleMobileAdBanner m_banner  = null;
    /// <summary>
    /// Set by the interstitial-loaded event and cleared by the opened event; OpenPopup relies on it
    /// to decide between showing and loading.
    /// </summary>
    bool IsInterstisialsAdReady = false;

    public AndAdMob()
    {
    }

    // Use this for initialization    
    public override void Init()
    {
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.Init(XcSingleton<Define>.Instance.banner_id);
        AndroidAdMob.Client.SetInterstisialsUnitID(XcSingleton<Define>.Instance.interstitial_id);
        AndroidAdMob.Client.LoadInterstitialAd();

        AndroidAdMob.Client.OnInterstitialLoaded += OnInterstisialsLoaded;
        AndroidAdMob.Client.OnInterstitialOpened += OnInterstisialsOpen;
        AndroidAdMob.Client.LoadInterstitialAd();              
    }

    public override void Open()
    {
        if (null == m_banner)
        {
            // Re-runs Init when the controller is not yet initialized, which also subscribes the
            // interstitial handlers a second time.
            if (false == SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.IsInited)
            {
                Init();
            }

            m_banner = SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
        }

        if (null != m_banner)
            m_banner.Show();
    }

    public override bool IsShow()
    {
        if (null == m_banner)
            return false;

        return m_banner.ShowOnLoad;
    }

    public override void Close()
    {
        if (null != m_banner)
            m_banner.Hide();
    }

    public override void OpenPopup()
    {
        if (IsInterstisialsAdReady)
        {
            AndroidAdMob.Client.ShowInterstitialAd();
        }
        else
        {
            AndroidAdMob.Client.LoadInterstitialAd();
        }
    }

    private void OnInterstisialsLoaded()
    {        
        IsInterstisialsAdReady = true;
    }

    private void OnInterstisialsOpen()
    { 
        IsInterstisialsAdReady = false;
    }
}
