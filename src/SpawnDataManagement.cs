/*
 * SpawnSaveData is one saved spawned entity: table index, level and black-seed flag, with a cached
 * table record and reward and cost that scale with level. SpawnDataManagement holds these entries,
 * saves them under "spawnlist" next to a version, and picks a random eligible entry that has a
 * live RoomEntity.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpawnSaveData
{
	public int tableIdx;
	public int level = 1;
	public bool isBlackSeed;

	/// <summary>
	/// GetData does not write this; it links the entry to its scene object at run time.
	/// </summary>
	public RoomEntity roomEntity;

	private EntityRecord m_entityRecord = null;

	public SpawnSaveData(int _index, int _level)
	{
		tableIdx = _index;
		level = _level;
	}

	public SpawnSaveData(Dictionary<string, object> _data)
	{
		SetData(_data);
	}
	
	public void SetData(Dictionary<string, object> _data)
	{
		// If a key is missing, tableIdx keeps its current value, level becomes 1 and isBlackSeed
		// becomes false.
		tableIdx = Converter.Get<int>(_data, "i", tableIdx);
		level = Converter.Get<int>(_data, "l", 1);
		isBlackSeed = Converter.Get<bool>(_data, "b", false);
	}
	
	public Dictionary<string, object> GetData()
	{
		Dictionary<string, object> t_data = new Dictionary<string, object>();
		// Every value is stored as a string.
		t_data.Add("i", tableIdx.ToString());
		t_data.Add("l", level.ToString());
		t_data.Add("b", isBlackSeed.ToString());
		return t_data;
	}

	public EntityRecord getEntityRecord
	{
		get
		{
			// The record is cached after the first non-null lookup; a null result is looked up
			// again on each access. The cache is not cleared if tableIdx changes later.
			if (null == m_entityRecord)
			{
				m_entityRecord = XcSingleton<TableMgr>.Instance.entityTable.GetRecord(tableIdx);
			}

			return m_entityRecord;
		}
	}

	public long GetReward()
	{
		if (null == getEntityRecord)
		{
			return 0;
		}

		// Example: rewardSeed 10 and rewardSeed_lv 5 at level 3 give 10 + 2 × 5 = 20. Level 1
		// gives the base value.
		return getEntityRecord.rewardSeed + (level - 1) * getEntityRecord.rewardSeed_lv;
	}

	public long GetNeed()
	{
		if (null == getEntityRecord)
		{
			return 0;
		}
		
		// The same linear growth as GetReward: at level 1 the base needSeed, plus needSeed_lv for
		// each further level.
		return getEntityRecord.needSeed + (level - 1) * getEntityRecord.needSeed_lv;
	}
}

public class SpawnDataManagement : InfoManagement
{
	List<SpawnSaveData> m_spawnList = new List<SpawnSaveData>();

	public SpawnDataManagement()
		:base ("spawnData")
	{

	}
	
	#region Property
	
	public List<SpawnSaveData> getSpawnList
	{
		get
		{
			return m_spawnList;
		}
	}

	public void SetSpawn_LevelUp()
	{
	}

	public void AddClickSpawnData(int _tableIdx)
	{
	}
	
	#endregion Property

	
	public void RemoveSpawnData(SpawnSaveData _data)
	{
		m_spawnList.Remove(_data);
	}

	public SpawnSaveData GetSpawnData(int _tableIdx)
	{
		// Returns the first entry with this table index, or null.
		return m_spawnList.Find(delegate(SpawnSaveData _search) {
			return _search.tableIdx == _tableIdx;
		});
	}

	public SpawnSaveData GetSpawnData_random()
	{
		List<SpawnSaveData> t_list = new List<SpawnSaveData>();

		for (int i = 0 ; i <m_spawnList.Count ; i ++)
		{
			// An entry is eligible only if it is not black, its table index is not 0 and it has a
			// live RoomEntity.
			if (m_spawnList[i].isBlackSeed)
			{
				continue;
			}

			if (m_spawnList[i].tableIdx == 0)
			{
				continue;
			}

			if (null == m_spawnList[i].roomEntity)
			{
				continue;
			}

			t_list.Add(m_spawnList[i]);
		}

		if (t_list.Count <= 0)
		{
			return null;
		}

		// The int overload of Random.Range excludes the maximum, so each eligible entry is equally
		// likely. With none eligible, the method returns null earlier.
		return t_list[Random.Range(0, t_list.Count)];
	}

	#region Override method

	public override Dictionary<string, object> GetData()
	{
		m_jsonData.Clear();
		
		m_jsonData.Add("version", version);
		
		List<Dictionary<string, object>> t_spawnList = new List<Dictionary<string, object>>();
		for (int i = 0; i < m_spawnList.Count; ++i)
		{
			t_spawnList.Add(m_spawnList[i].GetData());
		}
		
		m_jsonData.Add("spawnlist", t_spawnList);
		return m_jsonData;
	}
	
	public override void SetData( Dictionary<string, object> _data)
	{
		// Unlike the shop data, the list stays untouched when the input is null or has no
		// "spawnlist"; it is cleared only just before reloading.
		if (null == _data)
		{
			Debug.LogError("UserData::SetData()[null == _data]");
			return;
		}
		
		if (true == _data.ContainsKey("spawnlist"))
		{
			List<object> _spawnList = (List<object>)_data["spawnlist"];
			if (null == _spawnList)
			{
				Debug.LogError("UserData::Read()[ null == _userListTemp ]");
				return;
			}
			
			m_spawnList.Clear();
			
			for (int i = 0; i < _spawnList.Count; ++i)
			{
				var t_data = new SpawnSaveData((Dictionary<string, object>)_spawnList[i]);
				m_spawnList.Add(t_data);
			}
		}
	}
	
	public override void Init()
	{
		base.Init();
		m_spawnList.Clear();
	}
	
	#endregion Override method
}
