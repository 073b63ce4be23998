/*
 * Wraps Unity Ads. Init starts the SDK only on supported platforms, and ShowRewardedAd plays the
 * default placement only when an ad is ready and nothing is already showing. Otherwise it returns
 * false so the caller can try another network.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdUnityMgr : MonoBehaviour 
{
    public AdUnityMgr()
    {
    }

    public void Init()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(XcSingleton<Define>.Instance.getUnityAdsId, false);
        }
    }

    public bool ShowRewardedAd()
    {
        if (false == Advertisement.IsReady())
            return false;

        if (Advertisement.isShowing)
            return false;

        ShowOptions opstions = new ShowOptions();
        opstions.resultCallback =
            (ShowResult result) =>
            {
                // Only a fully watched ad grants the reward; skipped or failed results do nothing.
                if (result == ShowResult.Finished)
                {
                    Define.RewardAdShow();
                }
            };

        Advertisement.Show(null, opstions);
        return true;
    }
}
