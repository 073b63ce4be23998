using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One room shop item (shop.txt). Levels run 1..maxLv; level 0 is not bought. Per-level lists:
/// cost (the price of the next level, so cost[0] opens the item), stat (the item's stat_type value
/// at each level) and sun_speed (sunshine per second it adds at each level).
/// name_id and dest_id are string table ids.
/// </summary>
public class ShopRecord
{
    public int index;
    public eSHOP_TYPE shop_type;
    public eSHAPE_TYPE shape_type;
    public int shape_index;
    public int maxLv;
    public eBUY_TYPE buyType;
    // In-app product number of a cash item.
    public int buyValue;
    // The stage group level the item needs before it can be opened.
    public int locklevel;
    public string icon;
    public int name_id;
    public int dest_id;
    public eSTAT_TYPE stat_type;

    List<int> m_costList;
    List<int> m_statList;
    List<float> m_sunSpeedList;

    public ShopRecord(TableRow _row)
    {
        index = _row.GetInt("index");
        shop_type = _row.GetEnum<eSHOP_TYPE>("shop_type");
        shape_type = _row.GetEnum<eSHAPE_TYPE>("shape_type");
        shape_index = _row.GetInt("shape_index");
        maxLv = _row.GetInt("maxLv");
        buyType = _row.GetEnum<eBUY_TYPE>("buyType");
        buyValue = _row.GetInt("buyValue");
        locklevel = _row.GetInt("locklevel");
        icon = _row.GetString("icon");
        name_id = _row.GetInt("name_id");
        dest_id = _row.GetInt("dest_id");
        stat_type = _row.GetEnum<eSTAT_TYPE>("stat_type");
        m_costList = _row.GetIntList("cost");
        m_statList = _row.GetIntList("stat");
        m_sunSpeedList = _row.GetFloatList("sun_speed");
    }

    /// <summary>
    /// The price of going from _level to the next level (GetNeed(0) opens the item); at or past
    /// the last level, the last price.
    /// </summary>
    public int GetNeed(int _level)
    {
        if (m_costList.Count <= 0)
        {
            return 0;
        }
        return m_costList[Mathf.Clamp(_level, 0, m_costList.Count - 1)];
    }

    /// <summary>
    /// Locked while not bought and the stage group level is below locklevel; a bought item is
    /// never locked.
    /// </summary>
    public bool IsLock(int _level)
    {
        if (_level > 0)
        {
            return false;
        }
        return XcSingleton<GameInfoMgr>.Instance.GetStageGroupLevel() < locklevel;
    }

    /// <summary>
    /// The item's value of _type at _level; 0 for another stat type or level 0.
    /// </summary>
    public int GetStatValue(eSTAT_TYPE _type, int _level)
    {
        if (_type != stat_type || _level <= 0 || m_statList.Count <= 0)
        {
            return 0;
        }
        return m_statList[Mathf.Min(_level, m_statList.Count) - 1];
    }

    public float GetStatSunAddSpeed(int _level)
    {
        if (_level <= 0 || m_sunSpeedList.Count <= 0)
        {
            return 0.0f;
        }
        return m_sunSpeedList[Mathf.Min(_level, m_sunSpeedList.Count) - 1];
    }

    public string GetName()
    {
        return XcSingleton<TableMgr>.Instance.stringTable.GetText(name_id);
    }

    /// <summary>
    /// The item's text with {0} the effect the next level gives (the last level's when maxed):
    /// its sunshine speed, else its stat value.
    /// </summary>
    public string GetDest(int _level)
    {
        int vLevel = Mathf.Min(_level + 1, maxLv);
        object vValue;
        if (m_sunSpeedList.Count > 0)
        {
            vValue = GetStatSunAddSpeed(vLevel);
        }
        else
        {
            vValue = GetStatValue(stat_type, vLevel);
        }
        return string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(dest_id), vValue);
    }
}
