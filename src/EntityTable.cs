/*
 * Loads entity rows into records keyed by their index, then attaches each entityreward row to the
 * record its entity_index names, so the entities must be loaded before the rewards. A reward
 * naming an unknown entity is logged and skipped. A repeated entity index keeps the later row, and
 * GetRecord gives null for an unknown index. Load clears the records first, so calling it again
 * replaces everything.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creatures (entity.txt) and their tap rewards (entityreward.txt, by entity_index).
/// </summary>
public class EntityTable
{
    Dictionary<int, EntityRecord> m_recordList = new Dictionary<int, EntityRecord>();

    public Dictionary<int, EntityRecord> getRecordList
    {
        get
        {
            return m_recordList;
        }
    }

    public void Load(List<TableRow> _entities, List<TableRow> _rewards)
    {
        m_recordList.Clear();
        for (int i = 0; i < _entities.Count; ++i)
        {
            EntityRecord vRecord = new EntityRecord(_entities[i]);
            m_recordList[vRecord.index] = vRecord;
        }

        for (int i = 0; i < _rewards.Count; ++i)
        {
            EntityRecord vRecord = GetRecord(_rewards[i].GetInt("entity_index"));
            if (null == vRecord)
            {
                Debug.LogError("EntityTable::Load()[ no entity : " + _rewards[i].GetString("entity_index"));
                continue;
            }
            vRecord.rewardList.Add(new EntityRewardRecord(_rewards[i]));
        }
    }

    public EntityRecord GetRecord(int _index)
    {
        EntityRecord vRecord;
        m_recordList.TryGetValue(_index, out vRecord);
        return vRecord;
    }
}
