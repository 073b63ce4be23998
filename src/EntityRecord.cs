using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One creature (entity.txt); index 0 is the black seed. path is its model prefab. grow_max is the
/// number of growth levels, needSeed/rewardSeed the spawn cost and reward at level 1 with the _lv
/// amounts added per further level, rewardList what it gives when tapped fully grown.
/// </summary>
public class EntityRecord
{
    public int index;
    public string path;
    public int grow_max;
    public int needSeed;
    public int needSeed_lv;
    public int rewardSeed;
    public int rewardSeed_lv;
    public List<EntityRewardRecord> rewardList = new List<EntityRewardRecord>();

    public EntityRecord(TableRow _row)
    {
        index = _row.GetInt("index");
        path = _row.GetString("path");
        grow_max = _row.GetInt("grow_max");
        needSeed = _row.GetInt("needSeed");
        needSeed_lv = _row.GetInt("needSeed_lv");
        rewardSeed = _row.GetInt("rewardSeed");
        rewardSeed_lv = _row.GetInt("rewardSeed_lv");
    }

    /// <summary>
    /// grow_max lowered by the bought shop items' sun_max_down stats, at least 1.
    /// </summary>
    public int GetMaxGrowMax()
    {
        return Mathf.Max(1, grow_max - XcSingleton<GameInfoMgr>.Instance.GetGrowMaxDown());
    }

    /// <summary>
    /// Picks one reward at random by weight; null when none has a weight.
    /// </summary>
    public EntityRewardRecord GetRandomRewardRecord()
    {
        int vTotal = 0;
        for (int i = 0; i < rewardList.Count; ++i)
        {
            vTotal += rewardList[i].percent;
        }
        if (vTotal <= 0)
        {
            return null;
        }

        int vPick = Random.Range(0, vTotal);
        for (int i = 0; i < rewardList.Count; ++i)
        {
            vPick -= rewardList[i].percent;
            if (vPick < 0)
            {
                return rewardList[i];
            }
        }
        return null;
    }
}

public class EntityRewardRecord
{
    public eENTITY_REWARD_TYPE rewardType;
    public int rewardCount;
    public int percent;

    public EntityRewardRecord(TableRow _row)
    {
        rewardType = _row.GetEnum<eENTITY_REWARD_TYPE>("type");
        rewardCount = _row.GetInt("count");
        percent = _row.GetInt("percent");
    }
}
