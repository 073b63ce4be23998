/*
 * Single entry point for ads. The lazily created, scene-persistent instance attaches the AdColony,
 * Unity Ads and AdMob wrappers to its own GameObject in Init. It routes rewarded-video requests to
 * Unity Ads, with AdColony as the fallback, and forwards banner and popup calls to the AdMob
 * wrapper. Until Init runs, every public call returns without effect.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdMgr : MonoBehaviour 
{
    static AdMgr                m_instance      = null;

    AdColonyMgr                 adcolony        = null;             // 동영상 광고.
    AdUnityMgr                  adunity         = null;             // 유니티 동영상 광고.
    AdMobMgr                    admob           = null;             // 배너광고.

    eREWARD_TYPE                m_rewardType;
    /// <summary>
    /// Pending reward amount, kept in an anti-cheat obscured long and read back through
    /// getRewardAmount; each ShowAds call after Init overwrites it, even when no ad ends up
    /// playing.
    /// </summary>
    ObscuredLong                m_rewardAmount  = 0;

    bool                        m_isShoowUnity  = true;

    public static AdMgr Instance
    {
        get
        {
            if (null == m_instance)
            {
                GameObject _object  = new GameObject("AdMgr");
                DontDestroyOnLoad(_object);

                m_instance          = _object.AddComponent<AdMgr>();
            }

            return m_instance;
        }
    }

    public eREWARD_TYPE getRewardType { get { return m_rewardType; } }
    public long getRewardAmount { get { return m_rewardAmount; } }

    public void Init()
    {
        adcolony	    = gameObject.AddComponent<AdColonyMgr>();
        adcolony.Init();

        adunity            = gameObject.AddComponent<AdUnityMgr>();
        adunity.Init();        

        admob             = gameObject.AddComponent<AdMobMgr>();
        admob.Init();
    }

    public void ShowAds(eREWARD_TYPE _rewardType, long _reward)
    {
        if (null == adunity)
            return;

        m_rewardType    = _rewardType;
        m_rewardAmount  = _reward;

        // Unity Ads is tried first. False means it was not ready or was already showing, so the
        // request goes to AdColony, whose own result is dropped.
        if ( false == adunity.ShowRewardedAd() )
        {
            adcolony.ShowVideo();
        }
    }

    public void OpenBanner()
    {
        if (null == admob)
            return;

        admob.OpenBanner();
    }

    public void CloseBanner()
    {
        if (null == admob)
            return;

        admob.CloseBanner();
    }

    public void OpenPopup()
    {
        if (null == admob)
            return;

        admob.OpenPopup();
    }
}
