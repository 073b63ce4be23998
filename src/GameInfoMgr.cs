/*
 * Owns one instance of each save module (game, collection, shop and mission data) and drives them
 * together as a list. Load, Save and CheckSave walk that list in registration order. GetData nests
 * each module's dictionary under its name in one JSON string, and SetData hands each named part
 * back to its module. It also derives gameplay values from the shop by summing per-item stats at
 * their levels, and decides stage-group unlocks from the collection count and bought items.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

using MiniJSON;

public class GameInfoMgr : XcSingleton<GameInfoMgr>
{
    public GameDataManagement gameData = new GameDataManagement();
    public CollectDataManagement collectData = new CollectDataManagement();
    public ShopDataManagement shopData = new ShopDataManagement();
    public MisstionDataManagement misstionData = new MisstionDataManagement();

    List<InfoManagement> m_infoList = new List<InfoManagement>();

    public bool isLoad = false;

    public bool isRandomBoxClick = false;

    float m_time = 0.0f;

    long m_rank = -1;
    public long rank
    {
        get
        {
            return m_rank;
        }
        set
        {
            m_rank = value;
        }
    }

    public GameInfoMgr()
    {
        // The order added here fixes the order of Load, Save and the keys in GetData.
        m_infoList.Add(gameData);
        m_infoList.Add(collectData);
        m_infoList.Add(shopData);
        m_infoList.Add(misstionData);
    }

    public void CheckLoad()
    {
        // Loading happens at most once. isLoad becomes true even when a module fell back to Init
        // because its file was missing or unreadable.
        if (isLoad)
            return;

        Load();
    }

    public void Load()
    {
        for (int i = 0; i < m_infoList.Count; ++i)
        {
            m_infoList[i].Load();
        }

        isLoad = true;
    }

    public void Save()
    {
        for (int i = 0; i < m_infoList.Count; ++i)
        {
            m_infoList[i].Save();
        }
    }

    public string GetData()
    {
        Dictionary<string, object> _data = new Dictionary<string, object>();

        for (int i = 0; i < m_infoList.Count; ++i)
        {
            // Each module's GetData returns its own reused dictionary, so the combined result is
            // serialized before any module is asked again.
            _data.Add(m_infoList[i].getName, m_infoList[i].GetData());
        }

        return Json.Serialize(_data);
    }

    public void SetData(string _data)
    {
        Dictionary<string, object> _jsonData = (Dictionary<string, object>)Json.Deserialize(_data);

        if (null == _jsonData)
        {
            UnityEngine.Debug.LogError("GameInfoMgr::SetData()[ load failed ] ");
            return;
        }

        for (int i = 0; i < m_infoList.Count; ++i)
        {
            // A module whose name is absent from the JSON keeps its current values rather than
            // being reset.
            if (_jsonData.ContainsKey(m_infoList[i].getName))
            {
                m_infoList[i].SetData((Dictionary<string, object>)_jsonData[m_infoList[i].getName]);
            }
        }
    }

    #region 로그 관련
    public string GetData_gameData()
    {
        return Json.Serialize(gameData.GetData());
    }

    public string GetData_shopdata()
    {
        return Json.Serialize(shopData.GetData());
    }

    public string GetData_collectdata()
    {
        return Json.Serialize(collectData.GetData());
    }

    public string GetData_misstionData()
    {
        return Json.Serialize(misstionData.GetData());
    }
    #endregion

    public void CheckSave()
    {
        for (int i = 0; i < m_infoList.Count; ++i)
        {
            // Only modules that flagged themselves are written, such as the mission module after a
            // mission state changes.
            if (m_infoList[i].isNeedSave)
                m_infoList[i].Save();
        }
    }

    public int GetBlackSeedSpawnRate()
    {
        int _rate = 0;

        for (int i = 0; i < shopData.getShopDataList.Count; ++i)
        {
            // Each shop entry adds its stat at its current level, and the total is the plain sum.
            _rate += shopData.getShopDataList[i].getRecord.GetStatValue(eSTAT_TYPE.blackseed_spawn_ratedown, shopData.getShopDataList[i].level);
        }

        UnityEngine.Debug.Log("GetBlackSeedSpawnRate : " + _rate);
        return _rate;
    }

    public int GetGrowMaxDown()
    {
        int _down = 0;

        for (int i = 0; i < shopData.getShopDataList.Count; ++i)
        {
            _down += shopData.getShopDataList[i].getRecord.GetStatValue(eSTAT_TYPE.sun_max_down, shopData.getShopDataList[i].level);
        }

        return _down;
    }

    public float GetSunshineAddSpeed()
    {
        float _speed = 0.0f;

        for (int i = 0; i < shopData.getShopDataList.Count; ++i)
        {
            _speed += shopData.getShopDataList[i].getRecord.GetStatSunAddSpeed(shopData.getShopDataList[i].level);
        }

        // When no item adds speed, sunshine still grows at 0.1 per second. Any nonzero sum, even a
        // negative one, is used as is.
        if (0.0f == _speed)
        {
            _speed = 0.1f;
        }

        return _speed;
    }

    public bool IsOpenStageGroupIndex( int _index)
    {
        if( 1 == _index)
            return true;

        // Group 1 is always open. The check entry for group n sits at n - 2, so group 2 reads
        // entry 0.
        var _check = XcSingleton<Define>.Instance.GetStageGroupOpenCheck(_index - 2);

        if (null == _check)
        {
            UnityEngine.Debug.LogError("IsOpenStageGroupIndex[ _check == null ]");
            return false;
        }

        // A group opens only when all three checks pass: enough collected characters, the listed
        // mushroom bought, and the listed character bought.
        if( _check.collectCharCount > XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectCount())
            return false;

        if( false == XcSingleton<GameInfoMgr>.Instance.shopData.IsBought_Index( eSHAPE_TYPE.MUSHROOM, (int)_check.shop_meshroom_index))
            return false;

        if (false == XcSingleton<GameInfoMgr>.Instance.shopData.IsBought_Index(eSHAPE_TYPE.CHAR, (int)_check.shop_user_index))
            return false;

        return true;
    }
    public int GetStageGroupLevel()
    {
        int level = 1;

        // Scans groups 1 to 4 and stops at the first closed one, so the result is the end of an
        // unbroken open run. If 1 and 2 are open and 3 is closed, it returns 2 even when 4 would
        // pass.
        for (int i = 1; i < 5; ++i)
        {
            if( IsOpenStageGroupIndex( i))
            {
                level = i;
            }
            else
            {
                break;
            }
        }

        return level;
    }
}
