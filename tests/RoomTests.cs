/*
 * Exercises the room scene: creatures walking, growing and giving rewards, black seeds, the random
 * box, sunshine, the room and in-app shops, talks and growth scale. Room boots the game, adds
 * collected creatures, opens the room and closes its first dialog. Tap finds a creature's screen
 * position in the host's "show" output and taps there. Creature(n) reads save data by index. Index
 * 0 is the black seed, which the tests check through isBlackSeed and its roomEntity state.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RoomTests
{
	static GameInfoMgr Info { get { return XcSingleton<GameInfoMgr>.Instance; } }
	static CollectSaveData Creature(int index) { return Info.collectData.GetCollectData(index); }

	/// <summary>
	/// The one-second wait after closing the dialog lets the room entities spawn before a test
	/// reads them.
	/// </summary>
	static GameHost Room(params int[] collect)
	{
		GameHost host = TestGame.Boot();
		foreach (int i in collect)
			Info.collectData.AddCollectData(i);
		host.Run("room", "click btnClose", "wait 1");
		return host;
	}

	/// <summary>Taps the creature (or box) where the host shows it.</summary>
	static string Tap(GameHost host, string name)
	{
		// Group 1 is the optional "(black) " marker, so groups 2 and 3 hold the x and y screen
		// coordinates.
		Match m = Regex.Match(host.Run("show"), "creature " + name + @"\S* (\(black\) )?at (\d+) (\d+)");
		Assert.True(m.Success, name + " not shown");
		return host.Run("tap " + m.Groups[2].Value + " " + m.Groups[3].Value);
	}

	static T Find<T>(string name) where T : Component
	{
		return EngineHost.AllObjects.First(g => g.name == name && null != g.GetComponent<T>()).GetComponent<T>();
	}

	static void WaitUntil(GameHost host, System.Func<bool> done, int seconds)
	{
		// Waits in one-second steps for at most the given number of seconds, then asserts, so a
		// slow condition fails instead of looping.
		for (int i = 0; i < seconds && false == done(); i++)
			host.Run("wait 1");
		Assert.True(done());
	}

	[Fact]
	public void CreaturesWalkGrowAndAFullyGrownOneGivesItsReward()
	{
		GameHost host = Room(1);
		CollectSaveData c = Creature(1);
		// At level 4 the creature is not yet fully grown, so the first tap must give nothing.
		c.growLevel = 4;
		host.Run("wait 1");
		RoomEntity e = c.roomEntity;
		Assert.Equal(new Vector3(-3.3f, -9.5f, 0), e.transform.parent.position);
		Assert.Equal(-9.5f, e.transform.position.y, 2);
		Vector3 start = e.transform.position;
		// The creature must move more than 0.1 units from its start within ten seconds.
		WaitUntil(host, () => (e.transform.position - start).magnitude > 0.1f, 10);

		long seed = Info.gameData.getSeed;
		Tap(host, "char_01");
		Assert.Equal(seed, Info.gameData.getSeed);
		// The sun button raises it to level 5, the maximum, and the scale becomes 4.
		host.Run("click btnUseSun", "wait 5");
		Assert.Equal(5, c.growLevel);
		Assert.Equal(4f, e.transform.localScale.x, 2);

		string o = Tap(host, "char_01") + host.Run("show");
		GameDataManagement g = Info.gameData;
		long got = g.getSeed - seed + g.getSkill_find + g.getSkill_trap + g.getSkill_time;
		// The reward is either 60 seeds or 1 of a skill, so all four changes are summed.
		// Afterwards the creature drops back to level 1 with scale 2.
		Assert.True(got == 60 || got == 1, "reward " + got);
		Assert.Contains("[show] reward +" + got, o);
		Assert.Contains("[sound] town_touch", o);
		Assert.Equal(1, c.growLevel);
		Assert.Equal(2f, e.transform.localScale.x, 2);
	}

	[Fact]
	public void BlackSeedChasesAndDarkensACreatureAndTapsClearBoth()
	{
		GameHost host = Room(5);
		// Spawn rate 100 with check time 0 spawns a seed on the next tick. Check time 1000 then
		// stops any further spawn.
		RoomStageMgr.instance.blackseed_spawn_rate = 100;
		RoomStageMgr.instance.blackseed_check_time = 0;
		host.Run("wait 0.1");
		RoomStageMgr.instance.blackseed_check_time = 1000;
		Assert.True(Creature(0).isBlackSeed);
		WaitUntil(host, () => Creature(5).isBlackSeed, 30);
		Assert.Equal(RoomEntity.eFSM_STATE.black, Creature(5).roomEntity.fsmClass.getCurStateType);
		Assert.Equal(RoomEntity.eFSM_STATE.come_back, Creature(0).roomEntity.fsmClass.getCurStateType);

		// A darkened creature does not grow from the sun. Tapping it clears the dark, and tapping
		// the seed removes the seed and hides its entity.
		host.Run("wait 10", "click btnUseSun");
		Assert.Equal(1, Creature(5).growLevel);
		Assert.Contains("[sound] town_blackseed", Tap(host, "char_05"));
		Assert.False(Creature(5).isBlackSeed);
		Assert.Contains("[sound] town_blackseed", Tap(host, "black_seed"));
		Assert.False(Creature(0).isBlackSeed);
		Assert.False(Creature(0).roomEntity.gameObject.activeSelf);
	}

	[Fact]
	public void RandomBoxAsksThenGivesItsRewardOncePerSession()
	{
		GameHost host = Room();
		long before = Info.gameData.getGold + Info.gameData.getSeed;
		Assert.Contains("[msgbox] Open the random box?", Tap(host, "randomBox"));
		string o = host.Run("click btnOk");
		// The combined gold and seed gain must be one of the four box rewards. Leaving and
		// re-entering the room must not show the box again.
		Assert.Contains(Info.gameData.getGold + Info.gameData.getSeed - before, new long[] { 5, 12, 750, 1800 });
		Assert.Contains("You received", o);
		Assert.DoesNotContain("randomBox", host.Run("main", "room", "show"));
	}

	[Fact]
	public void SunshineRegeneratesByTheShopAndTheSunButtonGrowsEveryCreature()
	{
		GameHost host = TestGame.Boot();
		Info.shopData.AddBuyData(1);
		Info.collectData.AddCollectData(1);
		Info.collectData.AddCollectData(2);
		Info.gameData.sunshine = 2f;
		host.Run("room", "click btnClose", "wait 5");
		// Starting from 2 with shop item 1 bought, five seconds add 0.6 sunshine.
		Assert.Equal(2.6f, Info.gameData.sunshine, 1);

		Assert.Contains("[sound] town_sunshine", host.Run("click btnUseSun"));
		// One use costs 1 sunshine and raises every collected creature by one level.
		Assert.Equal(1.6f, Info.gameData.sunshine, 1);
		Assert.Equal(0.16f, MonoSingletonBase<UIRoomDlg>.instance.sunTimeGauage.imgGauage.fillAmount, 2);
		Assert.Equal(2, Creature(1).growLevel);
		Assert.Equal(2, Creature(2).growLevel);

		host.Run("click btnUseSun");
		// The second use leaves 0.6, so the third press is refused and plays no sound. Creature 2
		// stops at level 3.
		Assert.DoesNotContain("town_sunshine", host.Run("click btnUseSun"));
		Assert.Equal(3, Creature(2).growLevel);
	}

	[Fact]
	public void RoomShopOpensAndLevelsItemsUpToMaxUnlessLocked()
	{
		GameHost host = Room(1, 2, 3);
		// Seeds cover exactly the purchases: mushroom 1 open 300 plus levels 600, 1200, 2400 and
		// 4800, mushroom 2 open 900, and character slot 2 at 1500. That totals 11700.
		Info.gameData.SetSeed(300 + 600 + 1200 + 2400 + 4800 + 900 + 1500);
		host.Run("click btnInappShop", "wait 1", "click btnMushroom", "click btnBuy_open");
		Assert.Equal(1, Info.shopData.GetBuyData(1).level);
		Assert.True(Find<Transform>("mushroom_0").Find("lv1").gameObject.activeInHierarchy);
		Assert.Equal(1, Info.misstionData.GetMisstionSaveData(eMISSTION_TYPE.have_mushroom).state);

		host.Run("click btnBuy_lv", "click btnBuy_lv", "click btnBuy_lv", "click btnBuy_lv");
		Assert.Equal(5, Info.shopData.GetBuyData(1).level);
		Assert.True(Find<Transform>("mushroom_0").Find("lv5").gameObject.activeInHierarchy);
		UIRoomShopItem row = Find<UIRoomShopItem>("UIRoomShopItem(Clone)");
		Assert.True(row.maxLv.activeSelf);
		Assert.Equal("5/5", row.textLevel_lv.text);
		// 11700 − 9300 for mushroom 1 up to level 5 leaves 2400.
		Assert.Equal(2400, Info.gameData.getSeed);

		host.Run("click btnBuy_open");
		Assert.Equal(1, Info.shopData.GetBuyData(2).level);
		// Opening mushroom 2 leaves 1500. Mushroom 3 stays locked, so its click hits imgLock and
		// nothing is bought.
		Assert.Contains("is covered by imgLock", host.Run("click btnBuy_open"));
		Assert.Null(Info.shopData.GetBuyData(3));

		// The trailing 2 picks the second matching button. Buying it spends the last 1500 seeds
		// and opens stage group 2.
		string o = host.Run("click btnChar", "click roomShopList_char/btnBuy_open 2");
		Assert.Contains("[msgbox] A new stage group is open!", o);
		Assert.Equal(2, Info.GetStageGroupLevel());
		Assert.Equal(0, Info.gameData.getSeed);
		Assert.Contains("not interactable", host.Run("click roomShopList_char/btnBuy_open"));
	}

	[Fact]
	public void InappHomeAdSlotPaysEventStaysUnpaidAndShopSlotLevels()
	{
		GameHost host = Room();
		Info.gameData.SetGold(400);
		long gold = Info.gameData.getGold;
		host.Run("click btnInappShop", "wait 1");
		// A rewarded ad on the home slot pays 10 gold.
		string o = host.Run("click slot_adsGold/btnClick");
		Assert.Contains("[ad] rewarded video shown", o);
		Assert.Equal(gold + 10, Info.gameData.getGold);

		UIInappHomeSlot_event ev = Find<UIInappHomeSlot_event>("slot_event1");
		Assert.Equal("$1.99", ev.textMoney.text);
		// The event slot is unpaid, so no item 500 is recorded and the complete mark stays hidden.
		Assert.Contains("unpaid", host.Run("click slot_event1/btnClick"));
		Assert.Null(Info.shopData.GetBuyData(500));
		Assert.False(ev.imgComplete.activeSelf);

		host.Run("click slot_sunLamp/btnBuy_open", "click slot_sunLamp/btnBuy_lv");
		Assert.Equal(2, Info.shopData.GetBuyData(502).level);
		// 400 + 10 − 100 to open − 300 for level 2 = 10 gold. Sun lamp level 2 lowers creature 1's
		// maximum growth to 3.
		Assert.Equal(gold + 10 - 100 - 300, Info.gameData.getGold);
		Assert.Equal(3, XcSingleton<TableMgr>.Instance.entityTable.GetRecord(1).GetMaxGrowMax());
	}

	[Fact]
	public void RoomTalksStageGroupTalkAndRankScoreImages()
	{
		GameHost host = TestGame.Boot();
		// The main scene loads on the last frame of the wait and has started before the next click.
		string o = host.Run("room", "click btnBack", "wait 1", "click btnStageGroup2", "show");
		Assert.Contains("talk To open the next stage, collect 3 more friends and get <color=#005020FF>Yellow Mushroom</color>", o);
		// The active rank score image must move to the next one, wrapping round, within three
		// seconds.
		GameObject[] img = Find<UIShowRankScore>("rankScore").img;
		int shown = System.Array.FindIndex(img, g => g.activeSelf);
		host.Run("wait 3");
		Assert.Equal((shown + 1) % img.Length, System.Array.FindIndex(img, g => g.activeSelf));

		host.Run("room", "click btnClose");
		// A room talk bubble must appear within eleven seconds. After the language changes, its
		// text must be in Hangul.
		WaitUntil(host, () => EngineHost.AllObjects.Any(t => t.activeInHierarchy && null != t.GetComponent<UIRoomTalk>()), 11);
		Assert.Matches(@"\[show\] talk (The sunshine|I'm hungry|What shall|Black seeds|Help me|I love|Please bring|I'm sleepy)", host.Run("show"));
		Info.gameData.SetLanguage(SystemLanguage.Korean);
		Assert.Matches(@"\[show\] talk \p{IsHangulSyllables}", host.Run("wait 0.1", "show"));
	}

	[Fact]
	public void Growth_ScaleStepsToTheMaxWhichTheSunLampLowers()
	{
		TestGame.Boot();
		Info.collectData.AddCollectData(1);
		CollectSaveData c = Creature(1);
		// Six sun steps from level 1 stop at 5, the maximum.
		for (int i = 0; i < 6; i++)
			Info.collectData.SunshineUp();
		Assert.Equal(5, c.growLevel);
		// Scale is 2 + 2·(level−1)/(max−1). With max 5, level 5 gives 4 and level 3 gives 3. One
		// sun lamp lowers max to 4, so level 3 gives 2 + 4/3 and level 4 is fully grown.
		Assert.Equal(4f, c.GetScale(), 3);
		c.growLevel = 3;
		Assert.Equal(3f, c.GetScale(), 3);
		Info.shopData.AddBuyData(502);
		Assert.Equal(2f + 2 * 2f / 3, c.GetScale(), 3);
		c.growLevel = 4;
		Assert.True(c.isMaxGrow);
	}

	[Fact]
	public void BuyChecks_AlarmFollowsAffordabilityAndAStaleRowSaysNotEnough()
	{
		GameHost host = Room();
		Info.shopData.AddBuyData(500);
		Info.shopData.AddBuyData(501);
		Info.gameData.SetGold(0);
		Info.gameData.SetSeed(299);
		host.Run("wait 0.1");
		// With items 500 and 501 bought, 0 gold and 299 seeds, alarmShop_0 stays off. One more
		// seed turns alarmShop_1 on.
		Assert.False(Find<Transform>("alarmShop_0").gameObject.activeSelf);
		Info.gameData.AddSeed(1);
		host.Run("wait 0.1");
		Assert.True(Find<Transform>("alarmShop_1").gameObject.activeSelf);

		host.Run("click btnInappShop", "wait 1", "click btnMushroom");
		Info.gameData.SetSeed(299);
		// The row was drawn while seeds sufficed. Invoking its button directly after seeds drop
		// shows the not-enough message and buys nothing.
		Find<UIRoomShopItem>("UIRoomShopItem(Clone)").btnBuy_open.onClick.Invoke();
		Assert.Contains("Not enough seeds", host.Run("show"));
		Assert.Null(Info.shopData.GetBuyData(1));
	}

	[Fact]
	public void BlackSeedRules_NeedsAPreyAndADarkCreatureStaysDarkWithoutReward()
	{
		GameHost host = Room();
		RoomStageMgr.instance.blackseed_spawn_rate = 100;
		RoomStageMgr.instance.blackseed_check_time = 0;
		host.Run("wait 1");
		// With no creature to chase, no black seed spawns.
		Assert.Null(Creature(0));

		Info.collectData.AddCollectData(4);
		Creature(4).isBlackSeed = true;
		Creature(4).growLevel = 6;
		host.Run("wait 3");
		Assert.Null(Creature(0));
		Assert.Equal(RoomEntity.eFSM_STATE.idle, Creature(4).roomEntity.fsmClass.getCurStateType);
		// A dark creature at level 6 idles 3.5 units above the floor. Tapping it gives no reward
		// but resets it to level 1.
		Assert.Equal(-9.5f + 3.5f, Creature(4).roomEntity.transform.position.y, 2);
		long seed = Info.gameData.getSeed;
		Assert.DoesNotContain("reward", Tap(host, "char_04") + host.Run("show"));
		Assert.Equal(seed, Info.gameData.getSeed);
		Assert.Equal(1, Creature(4).growLevel);
	}
}
