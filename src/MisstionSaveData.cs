/*
 * Holds one mission's saved progress: its type, level and state, stored as strings under the short
 * keys "m", "l" and "s". getRecord fetches the matching table row and keeps it cached until the
 * type or level no longer match.
 */
using System.Collections.Generic;
using UnityEngine;


public class MisstionSaveData
{
    public int     misstion_type;
    public int     state;
    public int     level = 1;

    private MisstionRecord m_misstionRecord;

    public MisstionSaveData(int _misstionType, int _level)
    {
        misstion_type = _misstionType;
        level = _level;
    }

    public MisstionSaveData(Dictionary<string, object> _data)
    {
        SetData(_data);
    }

    public void SetData(Dictionary<string, object> _data)
    {
        // The type defaults to the current field value, which is 0 for an object built from a
        // dictionary.
        misstion_type = Converter.Get<int>(_data, "m", misstion_type);
        level = Converter.Get<int>(_data, "l", 1);
        state = Converter.Get<int>(_data, "s", 0);
    }

    public Dictionary<string, object> GetData()
    {
        Dictionary<string, object> _data = new Dictionary<string, object>();
        _data.Add("m", misstion_type.ToString());
        _data.Add("l", level.ToString());
        
        _data.Add("s", state.ToString());

        return _data;
    }

    public MisstionRecord getRecord
    {
        get
        {
            // The record is fetched again whenever the type or level has changed since the cache
            // was filled, so a level change is picked up on next access.
            if (null == m_misstionRecord ||
                (int)m_misstionRecord.check_type != misstion_type ||
                m_misstionRecord.level != level)
            {
                m_misstionRecord = XcSingleton<TableMgr>.Instance.misstionTable.GetRecord((eMISSTION_TYPE)misstion_type, level);
            }

            return m_misstionRecord;
        }
    }
}
