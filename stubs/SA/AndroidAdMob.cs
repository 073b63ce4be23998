// Stand-in for the Stan's Assets Android AdMob plugin (banner and interstitial); no ad network here, what is shown is reported through EngineHost.
using System;
using UnityEngine;

public enum GADBannerSize
{
    BANNER
}

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>
{
    string m_bannerUnitId = null;

    public bool IsInited { get { return null != m_bannerUnitId; } }

    public void Init(string bannerUnitId)
    {
        m_bannerUnitId = bannerUnitId;
    }

    // No banner before Init.
    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        if (false == IsInited)
            return null;

        return new GoogleMobileAdBanner(anchor, size);
    }
}

public class GoogleMobileAdBanner
{
    readonly TextAnchor m_anchor;
    readonly GADBannerSize m_size;
    bool m_isVisible = false;

    public GoogleMobileAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        m_anchor = anchor;
        m_size = size;
    }

    // True while the banner is on screen.
    public bool ShowOnLoad { get { return m_isVisible; } }

    public void Show()
    {
        if (m_isVisible)
            return;

        m_isVisible = true;
        EngineHost.Print("ad", "banner shown (admob, " + m_size + ", " + m_anchor + ")");
    }

    public void Hide()
    {
        if (false == m_isVisible)
            return;

        m_isVisible = false;
        EngineHost.Print("ad", "banner hidden (admob)");
    }
}

public static class AndroidAdMob
{
    public static readonly AndroidAdMobClient Client = new AndroidAdMobClient();
}

// Interstitial ads: a load succeeds at once, a loaded ad can be shown once.
public class AndroidAdMobClient
{
    string m_interstitialUnitId = null;
    bool m_isLoaded = false;

    public event Action OnInterstitialLoaded;
    public event Action OnInterstitialOpened;

    public void SetInterstisialsUnitID(string unitId)
    {
        m_interstitialUnitId = unitId;
    }

    public void LoadInterstitialAd()
    {
        if (null == m_interstitialUnitId)
            return;

        m_isLoaded = true;
        if (null != OnInterstitialLoaded)
            OnInterstitialLoaded();
    }

    public void ShowInterstitialAd()
    {
        if (false == m_isLoaded)
            return;

        m_isLoaded = false;
        EngineHost.Print("ad", "interstitial shown (admob)");
        if (null != OnInterstitialOpened)
            OnInterstitialOpened();
    }
}
