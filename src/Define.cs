/*
 * Holds game-wide tuning values, ad identifiers and reward amounts in one singleton. The
 * constructor copies them from entries of TableMgr's etc table into obscured fields, replacing the
 * field initializers, and the getters hand them out as plain int or string. Because of that, the
 * tables must be loaded before Define is first created. The static RewardAdShow applies the reward
 * AdMgr has pending for a watched ad: it credits and saves it, shows a message box and refreshes
 * the room shop list when that shop is open.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Define : XcSingleton<Define>
{
	public static string review_url = "https://play.google.com/store/apps/details?id=com.example.mygame";
	public static string facebook_url = "https://www.facebook.com/examplestudio/";
	public static string soundpermission_url = "http://www.sound-provider.example/";
	public static string twitter_url = "https://twitter.com/examplestudio";
	public static int eventStageIndex = 1;
	
	/// <summary>
	/// Each stage-group check takes three consecutive etc entries in a fixed order: char count,
	/// meshroom index, user index. Group 0 reads 200–202, group 1 reads 300–302 and group 2 reads
	/// 400–402. Clearing first keeps the list at exactly these three entries. Every assignment
	/// below overwrites the value set by that field's initializer, because initializers run before
	/// this body.
	/// </summary>
	public Define()
	{
		m_stageGroupOpenCheckList.Clear ();
		m_stageGroupOpenCheckList.Add (new StageGroupOpenCheck (XcSingleton<TableMgr>.Instance.etcTable.GetData_int (200), XcSingleton<TableMgr>.Instance.etcTable.GetData_int (201), XcSingleton<TableMgr>.Instance.etcTable.GetData_int (202)));
		m_stageGroupOpenCheckList.Add (new StageGroupOpenCheck (XcSingleton<TableMgr>.Instance.etcTable.GetData_int (300), XcSingleton<TableMgr>.Instance.etcTable.GetData_int (301), XcSingleton<TableMgr>.Instance.etcTable.GetData_int (302)));
		m_stageGroupOpenCheckList.Add (new StageGroupOpenCheck (XcSingleton<TableMgr>.Instance.etcTable.GetData_int (400), XcSingleton<TableMgr>.Instance.etcTable.GetData_int (401), XcSingleton<TableMgr>.Instance.etcTable.GetData_int (402)));



		m_skill_trap_need = XcSingleton<TableMgr>.Instance.etcTable.GetData_int (4);
		m_skill_time_need = XcSingleton<TableMgr>.Instance.etcTable.GetData_int (5);
		m_skill_find_need = XcSingleton<TableMgr>.Instance.etcTable.GetData_int (6);
		m_need_replay_event_gold = XcSingleton<TableMgr>.Instance.etcTable.GetData_int (24);

		m_adcol_appId = XcSingleton<TableMgr>.Instance.etcTable.GetData_str( 25 );
		m_adcol_zoneString = XcSingleton<TableMgr>.Instance.etcTable.GetData_str( 26 );
		m_untiyAdsId = XcSingleton<TableMgr>.Instance.etcTable.GetData_str( 29 );
		m_banner_id = XcSingleton<TableMgr>.Instance.etcTable.GetData_str( 31 );
		m_interstitial_id = XcSingleton<TableMgr>.Instance.etcTable.GetData_str( 32 );

		m_showAds_reward_gold = XcSingleton<TableMgr>.Instance.etcTable.GetData_int (50);
		m_showAds_reward_seed = XcSingleton<TableMgr>.Instance.etcTable.GetData_int (51);

		m_random_reward_gold_showAds = XcSingleton<TableMgr>.Instance.etcTable.GetData_int (52);
		m_random_reward_gold_noShowAds = XcSingleton<TableMgr>.Instance.etcTable.GetData_int (53);
		m_random_reward_seed_showAds = XcSingleton<TableMgr>.Instance.etcTable.GetData_int (54);
		m_random_reward_seed_noShowAds = XcSingleton<TableMgr>.Instance.etcTable.GetData_int (55);
	}
    public const float zoom_min = 10f;
    public const float zoom_max = 80f;
    public const float zoom_init = 50f;
    /// <summary>
    /// CollectSaveData.GetScale uses these. The start size is the scale at grow level 1, and the
    /// max size is the extra growth spread over the remaining levels.
    /// </summary>
    public const float collect_char_max_size = 2f;
    public const float collect_char_start_size = 2f;


    /// <summary>
    /// ObscuredInt converts implicitly to int, which is how the plain getters below return these
    /// values.
    /// </summary>
    ObscuredInt m_showAds_reward_gold = 10;
    ObscuredInt m_showAds_reward_seed = 1500;
    public int showAds_reward_gold { get { return m_showAds_reward_gold; }  }
    public int showAds_reward_seed { get { return m_showAds_reward_seed; } }


    ObscuredInt m_random_reward_gold_showAds = 12;
    ObscuredInt m_random_reward_gold_noShowAds = 5;
    ObscuredInt m_random_reward_seed_showAds = 1800;
    ObscuredInt m_random_reward_seed_noShowAds = 750;
    public int random_reward_gold_showAds { get { return m_random_reward_gold_showAds; }  }
    public int random_reward_gold_noShowAds { get { return m_random_reward_gold_noShowAds; }  }
    public int random_reward_seed_showAds { get { return m_random_reward_seed_showAds; }  }
    public int random_reward_seed_noShowAds { get { return m_random_reward_seed_noShowAds; }  }

    /// <summary>
    /// Counts the ad view through misstionData first, then branches on AdMgr's reward type. Gold
    /// goes to AddGold, and any other type is credited as seed. Each branch saves right after
    /// adding, before the message box opens. The text comes from string table entry 20 for gold and
    /// 19 otherwise, and is filled with the amount formatted by MathUtil.GetGoldString.
    /// </summary>
    public static void RewardAdShow()
    {
        XcSingleton<GameInfoMgr>.Instance.misstionData.AsShowCount();
        if( AdMgr.Instance.getRewardType == eREWARD_TYPE.gold )
        {
            XcSingleton<GameInfoMgr>.Instance.gameData.AddGold( AdMgr.Instance.getRewardAmount );
            XcSingleton<GameInfoMgr>.Instance.gameData.Save();
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
                string.Format( XcSingleton<TableMgr>.Instance.stringTable.GetText(20), MathUtil.GetGoldString( AdMgr.Instance.getRewardAmount ) )
                , UIMsgBox.eBTN_TYPE.OK_BTN
                , UIMsgBoxMgr.eMSG_BOX_TYPE.normal);

        }
        else
        {
            XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed( AdMgr.Instance.getRewardAmount );
            XcSingleton<GameInfoMgr>.Instance.gameData.Save();
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(
                string.Format( XcSingleton<TableMgr>.Instance.stringTable.GetText(19), MathUtil.GetGoldString( AdMgr.Instance.getRewardAmount ) )
                , UIMsgBox.eBTN_TYPE.OK_BTN
                , UIMsgBoxMgr.eMSG_BOX_TYPE.normal);
        }

        // The UIRoomDlg instance is checked for null before inappShop is read. The home list is
        // reset only while the shop is open, so an open shop is refreshed after the reward.
        if( null != MonoSingletonBase<UIRoomDlg>.instance && MonoSingletonBase<UIRoomDlg>.instance.inappShop.isOpen )
        {
            MonoSingletonBase<UIRoomDlg>.instance.inappShop.homeList.ResetData();
        }
    }



    public ObscuredInt replay_event_count = 1;
    ObscuredInt m_need_replay_event_gold = 20;
    public int need_replay_event_gold
    {
        get
        {
            return m_need_replay_event_gold;
        }
    }

    ObscuredInt m_skill_trap_need = 10;
    ObscuredInt m_skill_time_need = 100;
    ObscuredInt m_skill_find_need = 100;
    public int getSkill_trap_need
    {
        get
        {
            return m_skill_trap_need;
        }
    }
    public int getSkill_time_need
    {
        get
        {
            return m_skill_time_need;
        }
    }
    public int getSkill_find_need
    {
        get
        {
            return m_skill_find_need;
        }
    }

    List<StageGroupOpenCheck> m_stageGroupOpenCheckList = new List<StageGroupOpenCheck>();
    /// <summary>
    /// Returns null for any index outside 0..Count-1 instead of throwing. With the three groups
    /// built in the constructor, valid indexes are 0, 1 and 2, so both -1 and 3 yield null.
    /// </summary>
    public StageGroupOpenCheck GetStageGroupOpenCheck( int _index )
    {
        if( _index < 0 )
        {
            return null;
        }
        if( _index >= m_stageGroupOpenCheckList.Count )
        {
            return null;
        }

        return m_stageGroupOpenCheckList[ _index ];
    }

    public static string peachblood_url { get { return "https://play.google.com/store/apps/details?id=com.example.othergame"; } }

    /// <summary>
    /// The constructor replaces these from etc string entries 25, 26, 29, 31 and 32. Only the
    /// getters below expose them.
    /// </summary>
    ObscuredString m_adcol_appId = "YOUR_ADCOLONY_APP_ID";
    ObscuredString m_adcol_zoneString = "YOUR_ADCOLONY_ZONE_ID";
    ObscuredString m_untiyAdsId = "YOUR_UNITY_ADS_GAME_ID";

	ObscuredString m_banner_id = "YOUR_ADMOB_BANNER_ID";
	ObscuredString m_interstitial_id = "YOUR_ADMOB_INTERSTITIAL_ID";

    public string getAdcol_appid
    {
        get
        {
            return m_adcol_appId;
        }
    }

    public string getAdcol_zoneId
    {
        get
        {
            return m_adcol_zoneString;
        }
    }

    public string getUnityAdsId
    {
        get
        {
            return m_untiyAdsId;
        }
    }

    
    public string banner_id
    {
        get{ 
            return m_banner_id;
        }
    }
    public string interstitial_id
    {
        get{
            return m_interstitial_id;
        }
    }
    

    /// <summary>
    /// Maps index 0–3 to etc entries 20–23 and reads the table on every call rather than caching
    /// the value. Any other index, negative ones included, returns 0 without touching the table;
    /// for example, GetRewardGold(4) is 0.
    /// </summary>
    public static int GetRewardGold(int _index)
    {
        switch (_index)
        {
            case 0:
                return XcSingleton<TableMgr>.Instance.etcTable.GetData_int(20);
            case 1:
                return XcSingleton<TableMgr>.Instance.etcTable.GetData_int(21);
            case 2:
                return XcSingleton<TableMgr>.Instance.etcTable.GetData_int(22);
            case 3:
                return XcSingleton<TableMgr>.Instance.etcTable.GetData_int(23);
            default:
                return 0;
                
        }
    }

}

/// <summary>
/// Plain holder for the three values Define reads per stage group. The fields are public and
/// obscured, the constructor only copies its arguments, and nothing here checks them.
/// </summary>
public class StageGroupOpenCheck
{
    public StageGroupOpenCheck(int _char_count, int _meshroom_idx, int _user_idx)
    {
        collectCharCount = _char_count;
        shop_meshroom_index = _meshroom_idx;
        shop_user_index = _user_idx;
    }
    public ObscuredInt collectCharCount;
    public ObscuredInt shop_meshroom_index;
    public ObscuredInt shop_user_index;
}
