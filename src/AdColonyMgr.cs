/*
 * Wraps the AdColony video SDK as the fallback rewarded-video source. Init configures a single
 * zone and hooks the finish callback. ShowVideo plays only when that zone has a video ready, and a
 * video that was actually shown grants the reward through Define.RewardAdShow.
 */
using UnityEngine;

public class AdColonyMgr : MonoBehaviour 
{
    public void Init () 
    {
        AdColony.Configure(
                         "1.1",
                         XcSingleton<Define>.Instance.getAdcol_appid,
                         new string[] { XcSingleton<Define>.Instance.getAdcol_zoneId });
        
        AdColony.OnVideoFinished = OnVideoFinished;
    }

    void OnVideoFinished(bool ad_shown)
    {
        if (false == ad_shown)
            return;

        Define.RewardAdShow();
    }

    public bool ShowVideo()
    {
        if (AdColony.IsVideoAvailable(XcSingleton<Define>.Instance.getAdcol_zoneId))
        {
            return AdColony.ShowVideoAd(XcSingleton<Define>.Instance.getAdcol_zoneId);
        }

        return false;
    }
}
