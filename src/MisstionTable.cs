using System.Collections.Generic;

/// <summary>
/// One mission step: done once the checked count reaches check_amount.
/// </summary>
public class MisstionRecord
{
    public eMISSTION_TYPE check_type;
    public int level;
    public int check_amount;

    public MisstionRecord(TableRow _row)
    {
        check_type = _row.GetEnum<eMISSTION_TYPE>("check_type");
        level = _row.GetInt("level");
        check_amount = _row.GetInt("check_amount");
    }
}

/// <summary>
/// Missions (misstion.txt), one record per type and level.
/// </summary>
public class MisstionTable
{
    List<MisstionRecord> m_recordList = new List<MisstionRecord>();

    public void Load(List<TableRow> _rows)
    {
        m_recordList.Clear();
        for (int i = 0; i < _rows.Count; ++i)
        {
            m_recordList.Add(new MisstionRecord(_rows[i]));
        }
    }

    public MisstionRecord GetRecord(eMISSTION_TYPE _type, int _level)
    {
        return m_recordList.Find(_search => _search.check_type == _type && _search.level == _level);
    }
}
