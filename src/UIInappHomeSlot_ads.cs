/*
 * Rewarded-ad slot in the in-app home shop. After the base click handling, it requests an ad with
 * the gold reward when rewardType is gold, and with the seed reward for any other value.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;


public class UIInappHomeSlot_ads : UIInappHomeSlot
{
    #region Public Inspector Members

    public eREWARD_TYPE rewardType;

    #endregion

    public UIInappHomeSlot_ads()
    {
    }

    public override void OnClick_Enter()
    {
        base.OnClick_Enter();

            if (eREWARD_TYPE.gold == rewardType)
            {
                AdMgr.Instance.ShowAds(eREWARD_TYPE.gold, Define.Instance.showAds_reward_gold);
            }
            else
            {
                AdMgr.Instance.ShowAds(eREWARD_TYPE.seed, Define.Instance.showAds_reward_seed);
            }
    
    }
}
