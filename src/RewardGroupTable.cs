using System.Collections.Generic;

/// <summary>
/// The rewards of a map kind and group by stars (rewardgroup.txt): each column is a reward table
/// index. def_reward is given for any other star count and in place of a creature already owned.
/// </summary>
public class RewardGroupRecord
{
    public eMAP_KIND type_kind;
    public int type_index;
    public int star_0;
    public int star_1;
    public int star_2;
    public int star_3;
    public int def_reward;

    public RewardGroupRecord(TableRow _row)
    {
        type_kind = _row.GetEnum<eMAP_KIND>("type_kind");
        type_index = _row.GetInt("type_index");
        star_0 = _row.GetInt("star_0");
        star_1 = _row.GetInt("star_1");
        star_2 = _row.GetInt("star_2");
        star_3 = _row.GetInt("star_3");
        def_reward = _row.GetInt("def_reward");
    }
}

public class RewardGroupTable
{
    List<RewardGroupRecord> m_recordList = new List<RewardGroupRecord>();

    public void Load(List<TableRow> _rows)
    {
        m_recordList.Clear();
        for (int i = 0; i < _rows.Count; ++i)
        {
            m_recordList.Add(new RewardGroupRecord(_rows[i]));
        }
    }

    public RewardGroupRecord GetRecord(eMAP_KIND _kind, int _typeIndex)
    {
        return m_recordList.Find(_search => _search.type_kind == _kind && _search.type_index == _typeIndex);
    }
}
