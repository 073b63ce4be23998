/*
 * Groups rows by their index column. The first row with a given index creates its RewardRecord,
 * and every row with that index adds one RewardRecordData to its dataList in file order, so two
 * rows of index 5 make one record of two entries. GetRecord gives null for an unknown index.
 */
using System.Collections.Generic;

public class RewardTable
{
    Dictionary<int, RewardRecord> m_recordList = new Dictionary<int, RewardRecord>();

    public void Load(List<TableRow> _rows)
    {
        m_recordList.Clear();
        for (int i = 0; i < _rows.Count; ++i)
        {
            int vIndex = _rows[i].GetInt("index");
            RewardRecord vRecord;
            if (false == m_recordList.TryGetValue(vIndex, out vRecord))
            {
                vRecord = new RewardRecord(vIndex);
                m_recordList[vIndex] = vRecord;
            }
            vRecord.dataList.Add(new RewardRecordData(_rows[i]));
        }
    }

    public RewardRecord GetRecord(int _index)
    {
        RewardRecord vRecord;
        m_recordList.TryGetValue(_index, out vRecord);
        return vRecord;
    }
}
