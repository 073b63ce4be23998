/*
 * Holds one AdMob back end, which Init always creates as the Android implementation and
 * initializes; banner and popup calls forward to it and are ignored before Init.
 */
using UnityEngine;

public class AdMobMgr : MonoBehaviour 
{
    /**
     * @brief 광고.
     */
    AdMobBase               m_admob = null;

    public AdMobMgr()
    {
    }

    public void Init()
    {
        m_admob = gameObject.AddComponent<AndAdMob>();
        m_admob.Init();
    }

    public void OpenBanner()
    {
        if (null == m_admob)
            return;

        m_admob.Open();
    }

    public void CloseBanner()
    {
        if (null == m_admob)
            return;

        m_admob.Close();
    }

    public void OpenPopup()
    {
        if (null == m_admob)
            return;

        m_admob.OpenPopup();
    }
}
