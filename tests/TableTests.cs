/*
 * Tests the table layer in two ways: small tab-separated tables built in memory with
 * TableRow.Parse and each table's Load, and the shipped tables reached through TableMgr.Instance
 * after CheckLoad. Random picks are checked by sampling many times and asserting either that a
 * zero-weight row never comes out or that counts fall in a range. The last test walks the shipped
 * data and checks that every cross-table reference points to an existing record.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class TableTests
{
    static TableMgr Tables()
    {
        // CheckLoad runs before the instance is returned, so every caller sees loaded tables.
        TableMgr.Instance.CheckLoad();
        return TableMgr.Instance;
    }

    static List<TableRow> Rows(params string[] _lines)
    {
        // The first string is the tab-separated header naming the columns; the other strings are
        // rows.
        return TableRow.Parse(string.Join("\n", _lines));
    }

    [Fact]
    public void SelectMapRecord_PicksAmongTheGroupsNormalMaps()
    {
        MapTable maps = Tables().mapTable;
        // For groups 1–4, all 200 draws must be normal maps of that group, and more than one
        // distinct index must appear; an unknown group gives null.
        for (int group = 1; group <= 4; ++group)
        {
            HashSet<int> seen = new HashSet<int>();
            for (int i = 0; i < 200; ++i)
            {
                MapRecord map = maps.GetSelectMapRecord(group);
                Assert.Equal(eMAP_KIND.normal, map.type_kind);
                Assert.Equal(group, map.type_index);
                seen.Add(map.index);
            }
            Assert.True(seen.Count > 1, "group " + group + " always gives the same map");
        }
        Assert.Null(maps.GetSelectMapRecord(99));
    }

    [Fact]
    public void SelectMapRecordEvent_GivesTheGroupsStagesInOrder()
    {
        MapTable maps = new MapTable();
        // Rows are out of index order and mixed with a normal map and a map of group 3; the event
        // query for group 2 must return only 11, 12, 13, sorted by index.
        maps.Load(Rows("index\ttype_kind\ttype_index\tpath\tuseTime\tselect_0", "13\tevent_stage\t2\tE3\t1\t1",
                       "11\tevent_stage\t2\tE1\t1\t1", "14\tnormal\t2\tS\t1\t1", "12\tevent_stage\t2\tE2\t1\t1", "15\tevent_stage\t3\tF\t1\t1"),
                  Rows("index\tfind_type\tplaytime\tstar_percent", "1\tall\t60\t0.5"), Rows("select_index\tkind\tappear_percent"));
        Assert.Equal(new[] { 11, 12, 13 }, maps.GetSelectMapRecord_event(2).Select(s => s.index));
        Assert.Null(maps.GetSelectMapRecord_event(99));
        // The shipped event group 1 must have at least two stages.
        Assert.True(Tables().mapTable.GetSelectMapRecord_event(1).Count >= 2);
    }

    [Fact]
    public void RewardGroup_StarPicksItsReward_OtherCountsTheDefault()
    {
        TableMgr t = Tables();
        RewardGroupRecord group = t.rewardGroupTable.GetRecord(eMAP_KIND.normal, 1);
        // A normal group and an event group with the same index are separate records.
        Assert.NotSame(group, t.rewardGroupTable.GetRecord(eMAP_KIND.event_stage, 1));
        int[] byStar = { group.star_0, group.star_1, group.star_2 };
        for (int i = 0; i < 50; ++i)
        {
            for (int star = 0; star < byStar.Length; ++star)
            {
                // Stars 0–2 each draw from their own reward record, and star 5 falls back to
                // def_reward.
                RewardRecordData data = GameBaseMgr.Instance.GetRewardRecordData(star, eMAP_KIND.normal, 1);
                Assert.Contains(data, t.rewardTable.GetRecord(byStar[star]).dataList);
            }
            Assert.Contains(GameBaseMgr.Instance.GetRewardRecordData(5, eMAP_KIND.normal, 1), t.rewardTable.GetRecord(group.def_reward).dataList);
            RewardRecordData three = GameBaseMgr.Instance.GetRewardRecordData(3, eMAP_KIND.normal, 1);
            // Star 3 may come from star_3 or from def_reward.
            Assert.True(t.rewardTable.GetRecord(group.star_3).dataList.Contains(three) || t.rewardTable.GetRecord(group.def_reward).dataList.Contains(three));
        }
    }

    [Fact]
    public void RandomPicks_FollowTheWeights()
    {
        RewardTable rewards = new RewardTable();
        // Weights 0/25/75: gold never comes out, and about 1000 of 4000 picks are seed, hence the
        // range 800–1200; record 2 holds only a zero-weight row and gives null.
        rewards.Load(Rows("index\ttype\tamount\tpercent", "1\tgold\t10\t0", "1\tseed\t20\t25", "1\tuser\t3\t75", "2\tgold\t5\t0"));
        int seed = 0;
        for (int i = 0; i < 4000; ++i)
        {
            RewardRecordData data = rewards.GetRecord(1).GetRandomData();
            Assert.NotEqual(eREWARD_TYPE.gold, data.rewardType);
            if (data.rewardType == eREWARD_TYPE.seed)
                seed++;
        }
        Assert.InRange(seed, 800, 1200);
        Assert.Null(rewards.GetRecord(2).GetRandomData());

        EntityTable entities = new EntityTable();
        entities.Load(Rows("index\tpath\tgrow_max\tneedSeed\tneedSeed_lv\trewardSeed\trewardSeed_lv", "1\tModel/a\t5\t1\t1\t1\t1"),
                      Rows("entity_index\ttype\tcount\tpercent", "1\tseed\t10\t0", "1\ttrap\t1\t1"));
        // Seed has weight 0 and trap weight 1, so every pick must be trap.
        for (int i = 0; i < 100; ++i)
            Assert.Equal(eENTITY_REWARD_TYPE.trap, entities.GetRecord(1).GetRandomRewardRecord().rewardType);
    }

    [Fact]
    public void ShopRecord_CostStatsAndLockFollowTheLevel()
    {
        Tables();
        // stat, sun_speed and cost are '|'-separated lists with one entry per level; row 8 leaves
        // its stat fields empty.
        List<TableRow> rows = Rows("index\tshop_type\tshape_type\tshape_index\tmaxLv\tbuyType\tbuyValue\tlocklevel\ticon\tname_id\tdest_id\tstat_type\tstat\tsun_speed\tcost",
                                   "7\tCHAR\tCHAR\t1\t3\tseed\t0\t9\ti\t1\t1\tsun_max_down\t1|3|6\t0.2|0.5|0.9\t100|200|400",
                                   "8\tCHAR\tCHAR\t2\t3\tseed\t0\t1\ti\t1\t1\tnone\t\t\t50");
        ShopTable shop = new ShopTable();
        shop.Load(rows);
        ShopRecord rec = shop.GetRecord(7);

        // GetNeed reads cost at the given index: 0→100, 1→200, 2→400.
        Assert.Equal(100, rec.GetNeed(0));
        Assert.Equal(200, rec.GetNeed(1));
        Assert.Equal(400, rec.GetNeed(2));

        // Level 0 gives 0 and level n reads entry n-1: 2→3, 3→6; sun speed at level 2 reads 0.5; a
        // stat type the row does not have gives 0.
        Assert.Equal(0, rec.GetStatValue(eSTAT_TYPE.sun_max_down, 0));
        Assert.Equal(3, rec.GetStatValue(eSTAT_TYPE.sun_max_down, 2));
        Assert.Equal(6, rec.GetStatValue(eSTAT_TYPE.sun_max_down, 3));
        Assert.Equal(0, rec.GetStatValue(eSTAT_TYPE.blackseed_spawn_ratedown, 3));
        Assert.Equal(0f, rec.GetStatSunAddSpeed(0));
        Assert.Equal(0.5f, rec.GetStatSunAddSpeed(2));

        // Stage group levels stop at 4: lock level 9 holds until bought, lock level 1 never.
        Assert.True(rec.IsLock(0));
        Assert.False(rec.IsLock(1));
        Assert.False(shop.GetRecord(8).IsLock(0));

        // The first and last CHAR indices come from rows 7 and 8.
        Assert.Equal(7, shop.first_char_idx);
        Assert.Equal(8, shop.max_char_idx);
    }

    [Fact]
    public void Misstion_FoundByTypeAndLevel()
    {
        MisstionTable table = new MisstionTable();
        table.Load(Rows("check_type\tlevel\tcheck_amount", "show_ads\t1\t3", "show_ads\t2\t9", "review\t1\t1"));
        // Lookup needs both type and level; a missing level or a type with no rows gives null.
        Assert.Equal(3, table.GetRecord(eMISSTION_TYPE.show_ads, 1).check_amount);
        Assert.Equal(9, table.GetRecord(eMISSTION_TYPE.show_ads, 2).check_amount);
        Assert.Null(table.GetRecord(eMISSTION_TYPE.review, 2));
        Assert.Null(table.GetRecord(eMISSTION_TYPE.twitter, 1));

        // The shipped table must have a level-1 row for every mission type.
        foreach (eMISSTION_TYPE type in System.Enum.GetValues(typeof(eMISSTION_TYPE)))
            Assert.NotNull(Tables().misstionTable.GetRecord(type, 1));
    }

    [Fact]
    public void Data_EveryReferenceResolves()
    {
        TableMgr t = Tables();
        // These etc keys must be positive, except key 20, which may be 0.
        foreach (int key in new[] { 4, 5, 6, 20, 21, 22, 23, 24, 50, 51, 52, 53, 54, 55, 200, 201, 202, 300, 301, 302, 400, 401, 402 })
            Assert.True(t.etcTable.GetData_int(key) > 0 || key == 20, "etc " + key);
        // These etc values hold shop indices, and each one must exist in shopTable.
        foreach (int key in new[] { 201, 202, 301, 302, 401, 402 })
            Assert.NotNull(t.shopTable.GetRecord(t.etcTable.GetData_int(key)));
        foreach (int id in new[] { 3, 13, 18, 19, 20, 24, 41, 42, 45, 46, 48, 51, 52, 53, 54, 55, 56, 57, 58, 59, 83, 99 })
            Assert.NotEqual(string.Empty, t.stringTable.GetText(id));

        // Scans indices 0–999 of the shipped maps: each map needs select records for waves 0–2,
        // and every user reward in its group must name an existing entity.
        for (int index = 0; index < 1000; ++index)
        {
            MapRecord map = t.mapTable.GetRecord(index);
            if (null == map)
                continue;
            for (int wave = 0; wave < 3; ++wave)
                Assert.NotNull(map.GetSelectRecord(wave));
            RewardGroupRecord group = t.rewardGroupTable.GetRecord(map.type_kind, map.type_index);
            foreach (int reward in new[] { group.star_0, group.star_1, group.star_2, group.star_3, group.def_reward })
                foreach (RewardRecordData data in t.rewardTable.GetRecord(reward).dataList)
                    Assert.True(data.rewardType != eREWARD_TYPE.user || null != t.entityTable.GetRecord(data.amount));
        }
        Assert.NotNull(t.entityTable.GetRecord(0));
        foreach (int index in new[] { 500, 501, 502 })
            Assert.NotNull(t.shopTable.GetRecord(index));
    }
}
