/*
 * Holds the saved state for one shop item: its table index and level, written as strings under "i"
 * and "l". getRecord looks up the table row by index, and GetNeedGold asks that row for the cost
 * at the current level.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 상점 구매 데이터 세이브
/// </summary>
public class ShopSaveData
{
    public int             index;          //캐릭터 인덱스
    public int             level = 1;      //레벨
    
    ShopRecord               m_shopRecord;

    public ShopSaveData( int _index)
    {
        index = _index;
        level = 1;
    }

    public ShopSaveData(Dictionary<string, object> _data)
    {
        SetData(_data);
    }

    public void AddLevel()
    {
        // No upper bound is applied to the level here.
        level += 1;
    }

    public int GetNeedGold()
    {
        // The cost follows the current level, so after AddLevel the next call asks for the new
        // level's cost.
        return getRecord.GetNeed(level);
    }

    public ShopRecord getRecord
    {
        get
        {
            // The record is fetched once and kept, so a later change of index through SetData does
            // not refresh it.
            if( null == m_shopRecord)
                m_shopRecord = XcSingleton<TableMgr>.Instance.shopTable.GetRecord(index);

            return m_shopRecord;
        }
    }

    public void SetData(Dictionary<string, object> _data)
    {
        index = Converter.Get<int>(_data, "i", 0);
        level = Converter.Get<int>(_data, "l", 1);
    }

    public Dictionary<string, object> GetData()
    {
        Dictionary<string, object> _data = new Dictionary<string, object>();
        _data.Add("i", index.ToString());
        _data.Add("l", level.ToString());

        return _data;
    }
}
