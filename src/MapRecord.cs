using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stage: its scene (path), its kind and group (type_kind, type_index: the stage group of a
/// normal map, the event group of an event stage) and one select record per wave.
/// </summary>
public class MapRecord
{
    public int index;
    public eMAP_KIND type_kind;
    public int type_index;
    public string path;
    public bool useTime;

    List<SelectRecord> m_selectList = new List<SelectRecord>();

    public MapRecord(TableRow _row, Dictionary<int, SelectRecord> _selects)
    {
        index = _row.GetInt("index");
        type_kind = _row.GetEnum<eMAP_KIND>("type_kind");
        type_index = _row.GetInt("type_index");
        path = _row.GetString("path");
        useTime = _row.GetBool("useTime");

        // Columns select_0, select_1, ... name the select record of each wave in order.
        for (int i = 0; _row.GetString("select_" + i).Length > 0; ++i)
        {
            SelectRecord vSelect;
            if (false == _selects.TryGetValue(_row.GetInt("select_" + i), out vSelect))
            {
                Debug.LogError("MapRecord()[ no select : " + _row.GetString("select_" + i) + " map : " + index);
            }
            m_selectList.Add(vSelect);
        }
    }

    /// <summary>
    /// The select record of wave _waveIdx (0-based); null past the last wave.
    /// </summary>
    public SelectRecord GetSelectRecord(int _waveIdx)
    {
        if (_waveIdx < 0 || _waveIdx >= m_selectList.Count)
        {
            return null;
        }
        return m_selectList[_waveIdx];
    }
}

/// <summary>
/// One wave's rules: how targets are found, the time limit in seconds, the three-star window as a
/// share of the time, and the traps of the wave.
/// </summary>
public class SelectRecord
{
    public int index;
    public eFIND_TYPE find_type;
    public float playtime;
    public float star_percent;
    public List<SelectDataRecord> selectDataList = new List<SelectDataRecord>();

    public SelectRecord(TableRow _row)
    {
        index = _row.GetInt("index");
        find_type = _row.GetEnum<eFIND_TYPE>("find_type");
        playtime = _row.GetFloat("playtime");
        star_percent = _row.GetFloat("star_percent");
    }
}

/// <summary>
/// One trap of a wave: it fires at appear_percent of the wave's time. icon is the timer's marker
/// the play UI makes for it.
/// </summary>
public class SelectDataRecord
{
    public enum eKIND
    {
        light_1,
        light_2,
        light_3,
        poison_1,
        poison_2,
        poison_3,
        ice_1,
        ice_2,
        ice_3,
    }

    public eKIND kind;
    public float appear_percent;
    public GameObject icon;

    public SelectDataRecord(TableRow _row)
    {
        kind = _row.GetEnum<eKIND>("kind");
        appear_percent = _row.GetFloat("appear_percent");
    }
}
