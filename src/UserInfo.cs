/*
 * Tracks which entities the player has collected and how far each has grown, and converts that
 * list to and from string-keyed dictionaries for saving. CollectSaveData is one entry, keyed by
 * entity table index, which looks up its EntityRecord lazily and derives a scale from growLevel.
 * CollectDataManagement owns the list and rejects duplicate indexes on add. It treats table index
 * 0 as the black seed entry and leaves it out of the count, growth and spawn picks. GetData writes
 * values as strings under short keys, and SetData reads them back through Converter.Get.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class CollectSaveData
{
    public int tableIdx;
    public bool isBlackSeed;
    public int growLevel = 1;
    // 개체
    public RoomEntity roomEntity;
    /// <summary>
    /// New entries start at growLevel 1, with isBlackSeed false.
    /// </summary>
    public CollectSaveData(int _index)
    {
        tableIdx = _index;
    }

    EntityRecord m_entityRecord;
    public CollectSaveData(Dictionary<string, object> _data)
    {
        SetData(_data);
    }

    /// <summary>
    /// Missing keys fall back in different ways. A missing "i" keeps the current tableIdx, a
    /// missing "g" resets growLevel to 1 rather than keeping it, and a missing "b" keeps the
    /// current flag.
    /// </summary>
    public void SetData(Dictionary<string, object> _data)
    {
        tableIdx = Converter.Get<int>(_data, "i", tableIdx);
        growLevel = Converter.Get<int>(_data, "g", 1);
        isBlackSeed = Converter.Get<bool>( _data, "b", isBlackSeed ); 
    }

    /// <summary>
    /// Every value is stored as its string form; for example, growLevel 3 becomes "3" and true
    /// becomes "True". SetData reads them back through Converter.Get&lt;int&gt; and
    /// Converter.Get&lt;bool&gt;.
    /// </summary>
    public Dictionary<string, object> GetData()
    {
        Dictionary<string, object> vNewData = new Dictionary<string, object>();
        vNewData.Add("i", tableIdx.ToString());
        vNewData.Add("g", growLevel.ToString());
        vNewData.Add("b", isBlackSeed.ToString());
        return vNewData;
    }

    /// <summary>
    /// A found record is cached. A null lookup result is not cached, so a missing record is looked
    /// up again on each access.
    /// </summary>
    public EntityRecord getEntityRecord
    {
        get
        {
            if (m_entityRecord == null)
            {
                m_entityRecord = XcSingleton<TableMgr>.Instance.entityTable.GetRecord(tableIdx);
            }

            return m_entityRecord;
        }
    }


    /// <summary>
    /// Spreads collect_char_max_size evenly over the growth steps. With a max grow level of 5, each
    /// level adds 2 / 4 = 0.5, so level 1 gives 2 and level 5 gives 4. A max grow level of 1 or
    /// less uses a divisor of 1 instead of 0 or a negative number.
    /// </summary>
    public float GetScale()
    {
        float vTotal = getEntityRecord.GetMaxGrowMax()-1f;

        if( vTotal <= 0 )
        {
            vTotal = 1;
        }

        float vMaxScale = Define.collect_char_max_size;
        float vPerScale = vMaxScale / vTotal; // 한개당 커질 사이즈
        return Define.collect_char_start_size + ( (growLevel-1) * vPerScale );
    }
    /// <summary>
    /// Raises growLevel by one, clamped to GetMaxGrowMax. At the cap the level stays the same, but
    /// an attached roomEntity still gets SunshineUpdate.
    /// </summary>
    public void SunshineUp()
    {
        if (getEntityRecord == null)
        {
            return;
        }

        growLevel++;

        int vMaxGrowMax = getEntityRecord.GetMaxGrowMax();
        if( growLevel > vMaxGrowMax )
        {
            growLevel = vMaxGrowMax;
        }

        if (roomEntity != null)
        {
            roomEntity.SunshineUpdate();
        }
    }

    public bool isMaxGrow
    {
        get
        {
            int vMaxGrowMax = getEntityRecord.GetMaxGrowMax();
            return growLevel >= vMaxGrowMax;
        }
    }
}


public class CollectDataManagement : InfoManagement
{
    public CollectDataManagement()
        : base("cd")
    {

    }

    public bool IsHaveBlackSeed()
    {
        CollectSaveData vBlackSeed = GetCollectData( 0 );
        return ! (null == vBlackSeed);
    }

    List<CollectSaveData> m_collectList = new List<CollectSaveData>();

    public List<CollectSaveData> getCollectList
    {
        get
        {
            return m_collectList;
        }
    }
    
    /// <summary>
    /// For example, entries for indexes 0, 5 and 7 count as 2.
    /// </summary>
    public int GetCollectCount()
    {
        int vCount = m_collectList.Count;

        // 블랙씨드의 체크
        if( GetCollectData( 0 ) != null )
        {
            vCount--;
        }
        return vCount;
    }

    /// <summary>
    /// Linear search that returns the first match or null. AddCollectData keeps indexes unique, but
    /// SetData loads whatever entries the save holds.
    /// </summary>
    public CollectSaveData GetCollectData( int _tableIdx )
    {
        return m_collectList.Find( (_search) =>
        {
            return _search.tableIdx == _tableIdx;
        } );
    }

    /// <summary>
    /// A duplicate is refused with an error log, and an index missing from the entity table is
    /// ignored without a log. Only an actual addition triggers the collect_user mission check.
    /// </summary>
    public void AddCollectData( int _tableIdx )
    {
        if( null != GetCollectData(_tableIdx) )
        {
            Debug.LogError("CollectDataManagement::AddCollectData()[ exist : " + _tableIdx );
            return;
        }

        EntityRecord vRec = XcSingleton<TableMgr>.Instance.entityTable.GetRecord(_tableIdx);
        if( null == vRec )
        {
            return;
        }

        m_collectList.Add( new CollectSaveData( _tableIdx ) );

        XcSingleton<GameInfoMgr>.Instance.misstionData.CheckMisstion( eMISSTION_TYPE.collect_user );
    }



    /// <summary>
    /// Unlike GetSpawnData_random, this draws from every entry, including index 0. Random.Range
    /// with int bounds excludes Count, so the index is always in range.
    /// </summary>
    public CollectSaveData GetCollect_Random()
    {
        if( m_collectList.Count <= 0 )
        {
            return null;
        }

        return m_collectList[ UnityEngine.Random.Range( 0, m_collectList.Count ) ];
    }
    
    #region 
    /// <summary>
    /// Reuses the inherited m_jsonData, clearing it on each call. The returned dictionary is
    /// therefore the same object every time, and its contents change on the next call.
    /// </summary>
    public override Dictionary<string, object> GetData()
    {
        m_jsonData.Clear();
        m_jsonData.Add( "version", version );

        List<Dictionary<string, object>> vCollects = new List<Dictionary<string, object>>();
        for (int i = 0; i < m_collectList.Count; ++i)
        {
            vCollects.Add(m_collectList[i].GetData());
        }
        m_jsonData.Add("collectlist", vCollects);
        return m_jsonData;
    }

    /// <summary>
    /// Without a "collectlist" key the current list is kept. With one, the list is cleared and
    /// rebuilt in save order. A null value under the key is caught by the check below, while a
    /// value of another type makes the cast throw.
    /// </summary>
    public override void SetData(Dictionary<string, object> _data)
    {

        if (null == _data)
        {
            Debug.LogError("UserData::SetData()[null == _data]");
            return;
        }

        if( _data.ContainsKey("collectlist") )
        {
            List<System.Object> vCollectListTemp = (List<System.Object>)_data["collectlist"];
            if (null == vCollectListTemp)
            {
                Debug.LogError("UserData::Read()[ null == _userListTemp ]");
                return;
            }

            m_collectList.Clear();
            for (int i = 0; i < vCollectListTemp.Count; ++i)
            {
                CollectSaveData vNewData = new CollectSaveData((Dictionary<string, object>)vCollectListTemp[i]);
                m_collectList.Add(vNewData);
            }
        }
    }

    public override void Init()
    {
        base.Init();
        m_collectList.Clear();
    }

    #endregion

    /// <summary>
    /// Grows each ordinary entry by one level. Null entries, entries flagged isBlackSeed and the
    /// index 0 entry are skipped.
    /// </summary>
    public void SunshineUp()
    {
        for( int i = 0; i < m_collectList.Count; ++i )
        {
            if( m_collectList[i] == null )
            {
                continue;
            }

            if( m_collectList[i].isBlackSeed )
            {
                continue;
            }

            if( m_collectList[i].tableIdx == 0 )
            {
                continue;
            }

            m_collectList[i].SunshineUp();
        }
    }
    
    /// <summary>
    /// Candidates are only entries currently placed in the room (roomEntity set) that are neither
    /// flagged as black seed nor index 0. Returns null when there are none.
    /// </summary>
    public CollectSaveData GetSpawnData_random()
    {
        List<CollectSaveData> vList = new List<CollectSaveData>();
        for (int i = 0; i < m_collectList.Count; ++i)
        {
            if( m_collectList[i].isBlackSeed )
            {
                continue;
            }

            if( m_collectList[i].tableIdx == 0 )
            {
                continue;
            }

            if( null == m_collectList[i].roomEntity )
            {
                continue;
            }

            vList.Add( m_collectList[i] );
        }

        if( vList.Count <= 0 )
        {
            return null;
        }
        return vList[UnityEngine.Random.Range(0, vList.Count)];
    }
}
