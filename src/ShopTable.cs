using System.Collections.Generic;

/// <summary>
/// Room shop items by index (shop.txt). Items of one type sit at consecutive indices; first_ and
/// max_ give the lowest and highest index of the mushrooms and of the characters.
/// </summary>
public class ShopTable
{
    SortedDictionary<int, ShopRecord> m_recordList = new SortedDictionary<int, ShopRecord>();

    public int first_mushroom_idx;
    public int max_mushrom_idx;
    public int first_char_idx;
    public int max_char_idx;

    public SortedDictionary<int, ShopRecord> getRecordList
    {
        get
        {
            return m_recordList;
        }
    }

    public void Load(List<TableRow> _rows)
    {
        m_recordList.Clear();
        for (int i = 0; i < _rows.Count; ++i)
        {
            ShopRecord vRecord = new ShopRecord(_rows[i]);
            m_recordList[vRecord.index] = vRecord;
        }

        first_mushroom_idx = max_mushrom_idx = first_char_idx = max_char_idx = 0;
        foreach (ShopRecord vRecord in m_recordList.Values)
        {
            if (vRecord.shop_type == eSHOP_TYPE.MUSHROOM)
            {
                if (0 == first_mushroom_idx)
                {
                    first_mushroom_idx = vRecord.index;
                }
                max_mushrom_idx = vRecord.index;
            }
            else if (vRecord.shop_type == eSHOP_TYPE.CHAR)
            {
                if (0 == first_char_idx)
                {
                    first_char_idx = vRecord.index;
                }
                max_char_idx = vRecord.index;
            }
        }
    }

    public ShopRecord GetRecord(int _index)
    {
        ShopRecord vRecord;
        m_recordList.TryGetValue(_index, out vRecord);
        return vRecord;
    }
}
