using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stages (map.txt), their waves (select.txt) and the waves' traps (selectdata.txt).
/// </summary>
public class MapTable
{
    Dictionary<int, MapRecord> m_recordList = new Dictionary<int, MapRecord>();

    public void Load(List<TableRow> _maps, List<TableRow> _selects, List<TableRow> _selectDatas)
    {
        Dictionary<int, SelectRecord> vSelects = new Dictionary<int, SelectRecord>();
        for (int i = 0; i < _selects.Count; ++i)
        {
            SelectRecord vSelect = new SelectRecord(_selects[i]);
            vSelects[vSelect.index] = vSelect;
        }

        for (int i = 0; i < _selectDatas.Count; ++i)
        {
            SelectRecord vSelect;
            if (false == vSelects.TryGetValue(_selectDatas[i].GetInt("select_index"), out vSelect))
            {
                Debug.LogError("MapTable::Load()[ no select : " + _selectDatas[i].GetString("select_index"));
                continue;
            }
            vSelect.selectDataList.Add(new SelectDataRecord(_selectDatas[i]));
        }

        m_recordList.Clear();
        for (int i = 0; i < _maps.Count; ++i)
        {
            MapRecord vRecord = new MapRecord(_maps[i], vSelects);
            m_recordList[vRecord.index] = vRecord;
        }
    }

    public MapRecord GetRecord(int _index)
    {
        MapRecord vRecord;
        m_recordList.TryGetValue(_index, out vRecord);
        return vRecord;
    }

    /// <summary>
    /// The tutorial's map: the row whose kind is tutorial; null when the table has none.
    /// </summary>
    public MapRecord GetTutorialRecord()
    {
        foreach (MapRecord vRecord in m_recordList.Values)
        {
            if (vRecord.type_kind == eMAP_KIND.tutorial)
            {
                return vRecord;
            }
        }
        return null;
    }

    /// <summary>
    /// A map to play in stage group _typeIndex: one of the group's normal maps at random; null
    /// when the group has none.
    /// </summary>
    public MapRecord GetSelectMapRecord(int _typeIndex)
    {
        List<MapRecord> vList = new List<MapRecord>();
        foreach (MapRecord vRecord in m_recordList.Values)
        {
            if (vRecord.type_kind == eMAP_KIND.normal && vRecord.type_index == _typeIndex)
            {
                vList.Add(vRecord);
            }
        }

        if (vList.Count <= 0)
        {
            return null;
        }
        return vList[Random.Range(0, vList.Count)];
    }

    /// <summary>
    /// The stages of event group _typeIndex in play order (by index); null when the group has none.
    /// </summary>
    public List<MapRecord> GetSelectMapRecord_event(int _typeIndex)
    {
        List<MapRecord> vList = new List<MapRecord>();
        foreach (MapRecord vRecord in m_recordList.Values)
        {
            if (vRecord.type_kind == eMAP_KIND.event_stage && vRecord.type_index == _typeIndex)
            {
                vList.Add(vRecord);
            }
        }

        if (vList.Count <= 0)
        {
            return null;
        }
        vList.Sort((_a, _b) => _a.index.CompareTo(_b.index));
        return vList;
    }
}
