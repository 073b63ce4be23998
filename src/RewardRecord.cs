using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One reward: a choice among its data rows (reward.txt rows with the same index).
/// </summary>
public class RewardRecord
{
    public int index;
    public List<RewardRecordData> dataList = new List<RewardRecordData>();

    public RewardRecord(int _index)
    {
        index = _index;
    }

    /// <summary>
    /// Picks one row at random, each by its weight: percent 30 against 70 gives it 3 draws in 10.
    /// Null when no row has a weight.
    /// </summary>
    public RewardRecordData GetRandomData()
    {
        int vTotal = 0;
        for (int i = 0; i < dataList.Count; ++i)
        {
            vTotal += dataList[i].percent;
        }
        if (vTotal <= 0)
        {
            return null;
        }

        int vPick = Random.Range(0, vTotal);
        for (int i = 0; i < dataList.Count; ++i)
        {
            vPick -= dataList[i].percent;
            if (vPick < 0)
            {
                return dataList[i];
            }
        }
        return null;
    }
}

/// <summary>
/// Gold or seed amount, or for eREWARD_TYPE.user the entity table index of the creature.
/// </summary>
public class RewardRecordData
{
    public eREWARD_TYPE rewardType;
    public int amount;
    public int percent;

    public RewardRecordData(TableRow _row)
    {
        rewardType = _row.GetEnum<eREWARD_TYPE>("type");
        amount = _row.GetInt("amount");
        percent = _row.GetInt("percent");
    }
}
