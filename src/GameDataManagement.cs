/*
 * Holds the player's core counters in obscured value types: gold, seed, sunshine, room skin,
 * language, three free skill counts, and event and tutorial flags. They are saved under the module
 * name "gd". GetData writes every field as a string into the shared dictionary, and SetData reads
 * each one back through Converter.Get with its own default. Gold, seed and the skill counts go
 * through setters that clamp negative values to zero, and the Add methods all route through those
 * setters. Update raises sunshine every frame at the rate GameInfoMgr derives from shop items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameDataManagement : InfoManagement
{
    CodeStage.AntiCheat.ObscuredTypes.ObscuredLong m_gold;                     //보유 골드량
    CodeStage.AntiCheat.ObscuredTypes.ObscuredLong m_seed;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_roomSkin = 0;
    SystemLanguage m_languageType = SystemLanguage.Unknown;
    
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_skill_trap;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_skill_time;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_skill_find;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat sunshine = 10.0f;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredLong event_check_time;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt event_check_index;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool tutorial_reward_item = false;

	public GameDataManagement() : base("gd")
	{
	}

    public override Dictionary<string, object> GetData()
    {
        // The base dictionary is reused on every call, so it is cleared first, and a caller
        // holding the previous result sees it change.
        m_jsonData.Clear();

        m_jsonData.Add("gold", m_gold.ToString());
        m_jsonData.Add("seed", m_seed.ToString());
        m_jsonData.Add("sunshine", this.sunshine.ToString());
        m_jsonData.Add("roomSkin", m_roomSkin.ToString());
        m_jsonData.Add("languageType", m_languageType.ToString());

        //1.1버전 추가 무료 스킬 사용 횟수 2018.07.19
        m_jsonData.Add("skill_trap", m_skill_trap.ToString());
        m_jsonData.Add("skill_time", m_skill_time.ToString());
        m_jsonData.Add("skill_find", m_skill_find.ToString());

		m_jsonData.Add("e_c_time", event_check_time.ToString());
		m_jsonData.Add("e_c_index", event_check_index.ToString());
		m_jsonData.Add("t_r_item", tutorial_reward_item.ToString());

        return m_jsonData;
    }
    
    public override void SetData(Dictionary<string, object> _data)
    {
        if (null == _data)
        {
            Debug.LogError("UserData::SetData()[null == _data]");
            return;
        }

        // Each key falls back to a default when it is absent, so saves written before a field
        // existed still load. Values pass through the setters, so a negative stored number becomes
        // 0.
        SetGold(Converter.Get<Int64>(_data, "gold", 0));
        SetSeed(Converter.Get<Int64>(_data, "seed", 0));
        this.sunshine = Converter.Get<float>(_data, "sunshine", 10.0f);
        SetRoomSkin(Converter.Get<int>(_data, "roomSkin", 1));
        // A missing language falls back to English here, while Init takes the device language
        // instead.
        m_languageType = Converter.Get<SystemLanguage>(_data, "languageType",SystemLanguage.English);

        //1.1버전 추가 무료 스킬 사용 횟수 2018.07.19
        SetSkill_trap(Converter.Get<int>(_data, "skill_trap", 0));
        SetSkill_time(Converter.Get<int>(_data, "skill_time", 0));
        SetSkill_find(Converter.Get<int>(_data, "skill_find", 0));

		this.event_check_time = Converter.Get<long>(_data, "e_c_time", 0);
		this.event_check_index = Converter.Get<int>(_data, "e_c_index", 0);
		this.tutorial_reward_item = Converter.Get<bool>(_data, "t_r_item", false);
	}

    /// <summary>
    /// Runs only when no save file could be loaded. A new game starts with no gold and no seed.
    /// </summary>
    public override void Init()
    {
        base.Init();
        SetGold(0);
        SetSeed(0);
		sunshine = 10.0f;
        SetRoomSkin(0);
        SetSkill_trap(0);
        SetSkill_time(0);
        SetSkill_find(0);

		this.event_check_time = 0;
		this.event_check_index = 0;
		this.tutorial_reward_item = false;

		// A fresh game starts in the system language of the device rather than a fixed one.
		this.m_languageType = Application.systemLanguage;
    }

    public void Update()
    {
        // Sunshine grows by rate times frame time: at the 0.1 fallback rate with a 0.5 s frame, it
        // gains 0.05.
        this.sunshine = this.sunshine + Time.deltaTime * XcSingleton<GameInfoMgr>.Instance.GetSunshineAddSpeed();

        // The cap is 10, the same value Init and SetData use as the start and default. No lower
        // bound is applied here.
        if( this.sunshine >= 10)
        {
            this.sunshine = 10;
        }
    }

	public DateTime GetEventCheckTime()
	{
		// event_check_time holds DateTime ticks, so its 0 start value gives DateTime.MinValue.
		return new DateTime( this.event_check_time);
	}

    public long getGold { get { return m_gold; } }
    public void SetGold(long _value)
    {
        this.m_gold = _value;

        // Clamping keeps gold non-negative, so spending more than is held leaves 0. For example,
        // gold 50 with AddGold(-80) gives -30, which is stored as 0.
        if( this.m_gold < 0)
        {
            this.m_gold = 0;
        }
    }
    public void AddGold(long _value)
    {
        this.SetGold(this.m_gold + _value);
    }

    public long getSeed { get { return m_seed; } }
    public void SetSeed(long _value)
    {
        this.m_seed = _value;

        if( this.m_seed < 0)
        {
            this.m_seed = 0;
        }
    }
    public void AddSeed(long _seed)
    {
        this.SetSeed(this.m_seed + _seed);
        // After the seed total changes, the have_seed mission is rechecked against the new value,
        // and that check ends by saving any module flagged as needing it.
        XcSingleton<GameInfoMgr>.Instance.misstionData.CheckMisstion(eMISSTION_TYPE.have_seed);
    }

    public int getRoomSkin { get { return m_roomSkin; } }
    public void SetRoomSkin(int _skin)
    {
        m_roomSkin = _skin;
    }

    public SystemLanguage getLanguage { get { return m_languageType; } }
    public void SetLanguage(SystemLanguage _type)
    {
        m_languageType = _type;
    }


    public int getSkill_trap { get { return m_skill_trap; } }
    public void SetSkill_trap(int _count)
    {
        this.m_skill_trap = _count;

        // This is the same clamp as gold: AddSkill_trap(-1) at 0 leaves 0, so a used-up free skill
        // count cannot go negative.
        if( this.m_skill_trap < 0)
        {
            this.m_skill_trap = 0;
        }
    }

    public void AddSkill_trap( int _count)
    {
        this.SetSkill_trap( this.m_skill_trap + _count);
    }


    public int getSkill_time { get { return m_skill_time; } }
    public void SetSkill_time(int _count)
    {
        this.m_skill_time = _count;

        // Like the trap count, this never drops below zero, whatever AddSkill_time is given.
        if( this.m_skill_time < 0)
        {
            this.m_skill_time = 0;
        }
    }

    public void AddSkill_time( int _count)
    {
        this.SetSkill_time( this.m_skill_time + _count);
    }


    public int getSkill_find { get { return m_skill_find; } }
    public void SetSkill_find(int _count)
    {
        this.m_skill_find = _count;

        // Like the other skill counts, this is clamped at zero on every set.
        if( this.m_skill_find < 0)
        {
            this.m_skill_find = 0;
        }
    }

    public void AddSkill_find( int _count)
    {
        this.SetSkill_find( this.m_skill_find + _count);
    }
    
}
