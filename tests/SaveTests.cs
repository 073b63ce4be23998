/*
 * Checks persistence of the four save sections gd, cd, sd and md, each an encrypted file under
 * persistentDataPath. It covers the combined JSON from GetData/SetData and mission completion.
 * Boot(newGame: false) reloads from disk, so a save followed by a reboot proves what was written.
 * Fill gives every field a non-default value so a lost field shows as a difference. OnDisk loads
 * the mission section into a fresh object, which shows whether a change was written at once.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SaveTests
{
	static readonly string[] Sections = { "gd", "cd", "sd", "md" };
	static readonly eMISSTION_TYPE[] Done = { eMISSTION_TYPE.have_mushroom, eMISSTION_TYPE.have_user, eMISSTION_TYPE.have_seed,
		eMISSTION_TYPE.show_ads, eMISSTION_TYPE.review, eMISSTION_TYPE.facebook, eMISSTION_TYPE.twitter };

	static GameInfoMgr Info { get { return XcSingleton<GameInfoMgr>.Instance; } }
	static string FileOf(string section) { return Path.Combine(Application.persistentDataPath, section + ".bytes"); }
	static int State(eMISSTION_TYPE type, MisstionDataManagement md = null)
	{
		return (md ?? Info.misstionData).GetMisstionSaveData(type).state;
	}

	static MisstionDataManagement OnDisk()
	{
		MisstionDataManagement md = new MisstionDataManagement();
		md.Load();
		return md;
	}

	/// <summary>A value off its default in every field of every section.</summary>
	static void Fill()
	{
		GameDataManagement gd = Info.gameData;
		gd.SetGold(777); gd.SetSeed(888); gd.sunshine = 7.5f; gd.SetRoomSkin(2); gd.SetLanguage(SystemLanguage.Korean);
		gd.SetSkill_trap(1); gd.SetSkill_time(2); gd.SetSkill_find(3);
		gd.event_check_time = 123; gd.event_check_index = 4; gd.tutorial_reward_item = true;
		Info.collectData.AddCollectData(2);
		Info.collectData.AddCollectData(0);
		// Index 0 of the collect list is creature 2, added first, and index 1 is the black seed,
		// creature 0.
		Info.collectData.getCollectList[0].growLevel = 3;
		Info.collectData.getCollectList[1].isBlackSeed = true;
		Info.shopData.AddBuyData(101).level = 3;
		Info.misstionData.AsShowCount();
		Info.misstionData.SetMisstion(eMISSTION_TYPE.review);
	}

	[Fact]
	public void Boot_NewGame_ThenNextRunLoadsEverySectionFromItsEncryptedFile()
	{
		GameHost host = TestGame.Boot();
		Assert.Equal(0, Info.gameData.getGold);
		Assert.Equal(0, Info.gameData.getSeed);
		Assert.Empty(Info.shopData.getShopDataList);
		Info.gameData.SetSeed(900);
		Assert.False(Info.misstionData.IsCompleteMisstion());

		host.Run("room", "click btnInappShop", "click btnMushroom", "click btnBuy_open", "click btnBuy_lv");
		Assert.Equal(2, Info.shopData.GetBuyData(1).level);
		Fill();
		Info.Save();
		string saved = Info.GetData();

		TestGame.Boot(newGame: false);
		// Sunshine regenerates during boot, so it is checked in a range and then reset before the
		// whole data is compared.
		Assert.InRange((float)Info.gameData.sunshine, 7.5f, 7.6f);
		Info.gameData.sunshine = 7.5f;
		Assert.Equal(saved, Info.GetData());

		foreach (string section in Sections)
			Assert.DoesNotContain("data", Encoding.ASCII.GetString(File.ReadAllBytes(FileOf(section))));
		// Only the save password decrypts the gd file, and any other password makes the reader
		// throw.
		using (ES2Reader reader = ES2Reader.Create(FileOf("gd") + "?encrypt=true&password=SAVE_FILE_PASSWORD"))
			Assert.Contains("\"gold\":\"777\"", reader.Read<string>("data"));
		Assert.ThrowsAny<Exception>(() => ES2Reader.Create(FileOf("gd") + "?encrypt=true&password=other"));
	}

	[Fact]
	public void DamagedFile_BootsThatSectionAsNewGame_OthersStillLoad()
	{
		TestGame.Boot();
		Fill();
		Info.Save();
		byte[] bytes = File.ReadAllBytes(FileOf("gd"));
		// Flipping one bit in the middle of gd corrupts it, and cd gets readable but empty data.
		// Both sections start as new, while sd and md still load.
		bytes[bytes.Length / 2] ^= 0x20;
		File.WriteAllBytes(FileOf("gd"), bytes);
		File.WriteAllText(FileOf("cd"), "{\"data\":\"{}\"}");

		TestGame.Boot(newGame: false);

		Assert.Equal(0, Info.gameData.getGold);
		Assert.Empty(Info.collectData.getCollectList);
		Assert.Equal(3, Info.shopData.GetBuyData(101).level);
		Assert.Equal(1, State(eMISSTION_TYPE.review));
	}

	[Fact]
	public void CombinedJson_RoundTripsEverySection_MissingKeysGiveDefaults()
	{
		TestGame.Boot();
		Fill();
		string json = Info.GetData();

		TestGame.Boot();
		Info.SetData(json);
		Assert.Equal(json, Info.GetData());

		// Empty sections fall back to the defaults: sunshine 10, room skin 1, English, growth
		// level 1. The empty md still keeps the completed review mission.
		Info.SetData("{\"gd\":{},\"sd\":{},\"md\":{},\"cd\":{\"collectlist\":[{\"i\":\"5\"}]}}");
		GameDataManagement gd = Info.gameData;
		Assert.Equal(0, gd.getGold);
		Assert.Equal(0, gd.getSeed);
		Assert.Equal(10f, (float)gd.sunshine);
		Assert.Equal(1, gd.getRoomSkin);
		Assert.Equal(SystemLanguage.English, gd.getLanguage);
		Assert.False(gd.tutorial_reward_item);
		Assert.Equal(5, Info.collectData.getCollectList[0].tableIdx);
		Assert.Equal(1, Info.collectData.getCollectList[0].growLevel);
		Assert.Empty(Info.shopData.getShopDataList);
		Assert.Equal(0, Info.misstionData.adshow_count);
		Assert.InRange(Info.misstionData.day_reward_time, DateTime.Now.AddMinutes(-1).Ticks, DateTime.Now.Ticks);
		Assert.Equal(1, State(eMISSTION_TYPE.review));

		// Sections missing from the JSON are left as they were, so the single collected creature
		// stays.
		Info.SetData("{\"gd\":{\"gold\":\"12\"}}");
		Assert.Equal(12, gd.getGold);
		Assert.Single(Info.collectData.getCollectList);
	}

	[Fact]
	public void Missions_CompleteFromShopAdsAndOptionLinks_AndStaySaved()
	{
		GameHost host = TestGame.Boot();
		string links = host.Run("click btnOption", "wait 1", "click btnReview", "click btnFacebook", "click btnTwitter");
		Assert.Equal(3, Regex.Matches(links, @"\[url\]").Count);
		// Link missions are written to disk right away.
		Assert.Equal(1, State(eMISSTION_TYPE.twitter, OnDisk()));
		Info.gameData.SetGold(1000);
		Info.gameData.SetSeed(20000);
		// Each btnClick/btnCenterOk pair is one home ad press answered with a box. The third press
		// shows the video, which makes adshow_count 3 and completes show_ads.
		host.Run("room", "click btnInappShop", "click btnMushroom", "click btnBuy_open", "click btnChar", "click btnBuy_open",
			"click btnHome", "click btnClick", "click btnCenterOk", "click btnClick", "click btnCenterOk");
		Assert.Equal(0, State(eMISSTION_TYPE.show_ads));
		Assert.Contains("rewarded video shown", host.Run("click btnClick"));
		Assert.Equal(1, State(eMISSTION_TYPE.show_ads, OnDisk()));

		TestGame.Boot(newGame: false);
		foreach (eMISSTION_TYPE type in Done)
			Assert.True(1 == State(type), type.ToString());
		Assert.Equal(0, State(eMISSTION_TYPE.mushroom_total_lv));
		Assert.Equal(0, State(eMISSTION_TYPE.collect_user));
		Assert.Equal(3, Info.misstionData.adshow_count);
		Assert.True(Info.misstionData.IsCompleteMisstion());
	}

	[Fact]
	public void CollectMission_CompletesFromAStageReward_BlackSeedNotCounted()
	{
		GameHost host = TestGame.Boot();
		Info.collectData.AddCollectData(0);
		Info.collectData.AddCollectData(4);
		Info.collectData.AddCollectData(5);
		Assert.Equal(0, State(eMISSTION_TYPE.collect_user));

		// Plays stage 3 up to 15 times, tapping every shown target, until three creatures count.
		// The black seed at index 0 is in the list but not in the count, so the list holds 4.
		for (int play = 0; play < 15 && Info.collectData.GetCollectCount() < 3; play++)
		{
			string shown = host.Run("start 3", "wait 3");
			for (int i = 0; i < 20 && !shown.Contains("logic result"); i++)
			{
				shown = host.Run("show");
				foreach (Match m in Regex.Matches(shown, @"target \S+ type \d+ at (\d+) (\d+)"))
					host.Run("tap " + m.Groups[1].Value + " " + m.Groups[2].Value);
				host.Run("wait 1");
			}
			host.Run("wait 2");
		}

		Assert.Equal(3, Info.collectData.GetCollectCount());
		TestGame.Boot(newGame: false);
		Assert.Equal(4, Info.collectData.getCollectList.Count);
		Assert.Equal(1, State(eMISSTION_TYPE.collect_user));
	}

	[Fact]
	public void MissionRules_AmountsTheirOwnCountsAndDailyReward()
	{
		TestGame.Boot();
		MisstionDataManagement md = Info.misstionData;
		for (int i = 1; i <= 4; i++)
			Info.shopData.AddBuyData(i);
		md.CheckMisstion(eMISSTION_TYPE.mushroom_total_lv);
		// Four items at level 1 make a total of 4, which does not complete it. Raising item 4 to
		// level 2 makes 5, which does. Completing it leaves no pending save flag.
		Assert.Equal(0, State(eMISSTION_TYPE.mushroom_total_lv));
		Info.shopData.GetBuyData(4).level = 2;
		md.CheckMisstion(eMISSTION_TYPE.mushroom_total_lv);
		Assert.Equal(1, State(eMISSTION_TYPE.mushroom_total_lv));
		Assert.False(md.isNeedSave);

		Info.gameData.SetSeed(9999);
		md.CheckMisstion(eMISSTION_TYPE.have_seed);
		Assert.Equal(0, State(eMISSTION_TYPE.have_seed));
		Info.gameData.AddSeed(1);
		// AddSeed reaching 10000 completes the mission without an explicit check, and dropping to
		// 0 later does not undo it.
		Assert.Equal(1, State(eMISSTION_TYPE.have_seed));
		Info.gameData.SetSeed(0);
		md.CheckMisstion(eMISSTION_TYPE.have_seed);
		Assert.Equal(1, State(eMISSTION_TYPE.have_seed));

		// 23 hours is too early for the daily reward. Two days back, saved and rebooted, completes
		// it and resets the time to now on disk.
		md.day_reward_time = DateTime.Now.AddHours(-23).Ticks;
		md.CheckDayReward();
		Assert.Equal(0, State(eMISSTION_TYPE.day_reward));
		md.day_reward_time = DateTime.Now.AddDays(-2).Ticks;
		md.Save();

		TestGame.Boot(newGame: false);
		MisstionDataManagement onDisk = OnDisk();
		Assert.Equal(1, State(eMISSTION_TYPE.day_reward, onDisk));
		Assert.Equal(1, State(eMISSTION_TYPE.mushroom_total_lv, onDisk));
		Assert.InRange(onDisk.day_reward_time, DateTime.Now.AddMinutes(-1).Ticks, DateTime.Now.Ticks);
	}

	[Fact]
	public void CheckSave_WritesOnlyTheFlaggedSections()
	{
		GameHost host = TestGame.Boot();
		Info.collectData.AddCollectData(1);
		Info.collectData.Save();
		host.Run("room", "wait 2");
		Info.gameData.SetGold(5);
		// The sun use changes creature growth. Leaving the room saves only the collect section, so
		// the gold set directly is not written.
		host.Run("click btnUseSun", "click btnBack", "wait 2");
		Assert.Equal(2, Info.collectData.GetCollectData(1).growLevel);

		TestGame.Boot(newGame: false);
		Assert.Equal(2, Info.collectData.GetCollectData(1).growLevel);
		Assert.Equal(0, Info.gameData.getGold);
	}
}
