/*
 * Tracks mission progress with one save entry per mission type, plus an ad view count and the tick
 * time used for the daily reward. Checks read current totals from the other modules, and an entry
 * still in state 0 moves to state 1 once its record's check_amount is reached. CheckMisstion only
 * marks the module dirty and lets GameInfoMgr.CheckSave write it. SetMisstion, ad counting and the
 * daily reward save at once instead. Entries are created lazily on first lookup and saved under
 * "mlist" as a list of small dictionaries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MisstionDataManagement : InfoManagement
{
    public int adshow_count;
    public long day_reward_time;

    private bool m_isCheckInit = false;
    List<MisstionSaveData> m_misstionDataList = new List<MisstionSaveData>();

    #region -Property
    public MisstionDataManagement() : base("md")
    {
        
    }

    public void InitCheckMisstion()
    {
        // This guard makes the collect_user check run only once per instance.
        if (m_isCheckInit)
            return;

        m_isCheckInit = true;

        CheckMisstion(eMISSTION_TYPE.collect_user);
    }

    public bool IsCompleteMisstion()
    {
        for(int i=0; i<m_misstionDataList.Count;++i)
        {
            MisstionSaveData _saveData = m_misstionDataList[i];

            if (null == _saveData)
                continue;

            if (null == _saveData.getRecord)
                continue;

            // Entries without a table record are skipped, and state 1 marks a reached mission.
            if (_saveData.state == 1)
                return true;
        }

        return false;
    }

    #endregion
    #region -Misstion

    public void CheckMisstion(eMISSTION_TYPE _misstion)
    {
        switch (_misstion)
        {
            case eMISSTION_TYPE.have_mushroom:
                SetCheckMisstion(_misstion, XcSingleton<GameInfoMgr>.Instance.shopData.GetShopHaveCount(eSHOP_TYPE.MUSHROOM));
                break;
            case eMISSTION_TYPE.mushroom_total_lv:
                SetCheckMisstion(_misstion, XcSingleton<GameInfoMgr>.Instance.shopData.GetTotalLv(eSHOP_TYPE.MUSHROOM));
                break;
            case eMISSTION_TYPE.have_user:
                SetCheckMisstion(_misstion, XcSingleton<GameInfoMgr>.Instance.shopData.GetShopHaveCount(eSHOP_TYPE.CHAR));
                break;
            case eMISSTION_TYPE.user_total_lv:
                SetCheckMisstion(_misstion, XcSingleton<GameInfoMgr>.Instance.shopData.GetTotalLv(eSHOP_TYPE.CHAR));
                break;
            case eMISSTION_TYPE.have_seed:
                // Seeds are a long but the check takes an int, so totals above int.MaxValue are
                // capped there.
                SetCheckMisstion(_misstion, (int)Math.Min(XcSingleton<GameInfoMgr>.Instance.gameData.getSeed, int.MaxValue));
                break;
            case eMISSTION_TYPE.collect_user:
                SetCheckMisstion(_misstion, XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectCount());
                break;
        }

        // Types not handled above, such as show_ads and day_reward, only reach this save pass,
        // because their own methods check them.
        XcSingleton<GameInfoMgr>.Instance.CheckSave();
    }

    public void SetMisstion(eMISSTION_TYPE _misstion)
    {


        MisstionSaveData _saveData = GetMisstionSaveData(_misstion);

        if (null == _saveData)
        {
            return;
        }

        // Only a state-0 entry moves to 1. Any other state is left alone and nothing is saved.
        if (0 != _saveData.state)
            return;

        _saveData.state = 1;
        XcSingleton<GameInfoMgr>.Instance.misstionData.Save();
    }

    private void SetCheckMisstion(eMISSTION_TYPE _misstion, int _count)
    {
        MisstionSaveData _saveData = GetMisstionSaveData(_misstion);

        if (null == _saveData)
            return;

        if (0 != _saveData.state)
            return;

        if (null == _saveData.getRecord)
            return;

        // Reaching the amount is enough: a check_amount of 5 with a count of 5 sets state 1.
        if (_saveData.getRecord.check_amount <= _count)
        {
            _saveData.state = 1;
            isNeedSave = true;
        }
    }

    public void AsShowCount()
    {
        // The counter grows on every call, even when no show_ads entry exists or the mission is
        // already reached.
        adshow_count++;

        MisstionSaveData _saveData = GetMisstionSaveData(eMISSTION_TYPE.show_ads);
        if (null == _saveData)
            return;

        if (null == _saveData.getRecord)
            return;

        if (0 != _saveData.state)
            return;

        if ( _saveData.getRecord.check_amount <= adshow_count)
        {
            _saveData.state = 1;
            Save();
        }
    }

    public void CheckDayReward()
    {
        MisstionSaveData _saveData = GetMisstionSaveData(eMISSTION_TYPE.day_reward);
        if (null == _saveData)
            return;

        if (null == _saveData.getRecord)
            return;

        if (0 != _saveData.state)
            return;

        // Elapsed time is measured in ticks from day_reward_time. With a check_amount of 1 and 30
        // hours passed, TotalDays is 1.25, so the mission is reached and the clock restarts from
        // now.
        var _elapsedTicks = DateTime.Now.Ticks - day_reward_time;
        TimeSpan _time = new TimeSpan(_elapsedTicks);

        if ( _saveData.getRecord.check_amount <= _time.TotalDays)
        {
            _saveData.state = 1;
            day_reward_time = DateTime.Now.Ticks;
            Save();
        }
    }
    #endregion
    public List<MisstionSaveData> getMisstionList
    {
        get { return m_misstionDataList; }
    }

    public MisstionSaveData GetMisstionSaveData(eMISSTION_TYPE _misstionType)
    {
        // Returns the first entry of this type. Otherwise it creates one at level 1 and keeps it
        // only when the table has a record for it, returning null if not.
        MisstionSaveData _data = m_misstionDataList.Find(_find => _find.misstion_type == (int)_misstionType);

        if (null != _data)
            return _data;

        _data = new MisstionSaveData((int)_misstionType, 1);

        if (null == _data.getRecord)
        {
            return null;
        }

        m_misstionDataList.Add(_data);

        return _data;
    }

    #region -Save & Load & Init
    public override Dictionary<string, object> GetData()
    {
        m_jsonData.Clear();

        m_jsonData.Add("adShow", this.adshow_count.ToString());
        m_jsonData.Add("rewardDay", this.day_reward_time.ToString());

        List<Dictionary<string, object>> _misstionlist = new List<Dictionary<string, object>>();

        for (int i = 0; i < m_misstionDataList.Count; ++i)
        {
            _misstionlist.Add(m_misstionDataList[i].GetData());
        }

        m_jsonData.Add("mlist", _misstionlist);

        return m_jsonData;
    }

    public override void SetData(Dictionary<string, object> _data)
    {
        if (null == _data)
        {
            Debug.LogError("UserData::SetData()[null == _data]");
            return;
        }

        this.adshow_count = Converter.Get<int>(_data, "adShow", 0);
        // A missing time defaults to now, so the day count starts from this load.
        this.day_reward_time = Converter.Get<long>(_data, "rewardDay", DateTime.Now.Ticks);


        // Without "mlist" the current list is kept. With it, the list is replaced by the stored
        // entries.
        if (_data.ContainsKey("mlist"))
        {
            List<object> _misstionList = (List<object>)_data["mlist"];

            if (null == _misstionList)
            {
                Debug.LogError("UserData::Read()[ null == _userListTemp ]");
                return;
            }
            
            m_misstionDataList.Clear();
            for (int i = 0; i < _misstionList.Count; ++i)
            {
                MisstionSaveData _saveData = new MisstionSaveData((Dictionary<string, object>)_misstionList[i]);

                m_misstionDataList.Add(_saveData);
            }
        }
    }

    public override void Init()
    {
        base.Init();

        this.adshow_count = 0;
        day_reward_time = 0;

        // Clearing the list means entries are recreated lazily by the next lookups.
        m_misstionDataList.Clear();
        day_reward_time = DateTime.Now.Ticks;
    }
    #endregion
}
