/*
 * Drives the game's ad and purchase paths through scripted sessions. Each test boots the game with
 * TestGame.Boot and sends host.Run command lines such as room, click and wait. It then searches
 * the returned text for [ad], [billing] and [msgbox] lines and reads gold, seeds, shop records and
 * UI state back through the singletons. The Advertisement, AdColony and Store switches set whether
 * an ad is ready, how it ends, and what the store reports as bought or paid, and tests flip them
 * between runs to steer the game down each path.
 */
using System;
using Billing;
using GameServer;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : IDisposable
{
	/// <summary>
	/// Runs the same reset before the test that Dispose runs after it. xUnit makes a new instance
	/// for each test and disposes it afterwards, so every test starts and ends with these switches
	/// at their defaults.
	/// </summary>
	public AdsTests() { Dispose(); }

	public void Dispose()
	{
		Advertisement.SetReadyForTest(true);
		Advertisement.SetResultForTest(ShowResult.Finished);
		AdColony.SetVideoAvailableForTest(true);
		Store.SetBoughtForTest("remove_ads", false);
		Store.SetBoughtForTest("event_package_1", false);
		Store.SetPaidForTest(false);
	}

	static GameInfoMgr Info { get { return XcSingleton<GameInfoMgr>.Instance; } }
	static GameDataManagement Data { get { return XcSingleton<GameInfoMgr>.Instance.gameData; } }
	static UIInappShop_home Home { get { return MonoSingletonBase<UIRoomDlg>.instance.inappShop.homeList; } }

	static GameHost OpenShop()
	{
		GameHost host = TestGame.Boot();
		host.Run("room", "wait 1", "click btnInappShop", "wait 1");
		Assert.True(MonoSingletonBase<UIRoomDlg>.instance.inappShop.isOpen);
		return host;
	}

	/// <summary>
	/// Plays the given number of stage attempts, each of which must end in a failed stage 1 result.
	/// It counts the attempts whose output reports an AdMob interstitial, so it returns a value
	/// from 0 up to that number.
	/// </summary>
	static int Interstitials(GameHost host, int results)
	{
		int shown = 0;
		for (int i = 0; i < results; i++)
		{
			string outp = host.Run("start 1", "wait 70");
			Assert.Contains("stage_result stage=1 success=False", outp);
			if (outp.Contains("[ad] interstitial shown (admob)"))
				shown++;
		}
		return shown;
	}

	[Fact]
	public void RewardedVideo_FinishedGrantsTheStoredRewardAndRefreshesTheShopHome()
	{
		GameHost host = TestGame.Boot();
		// At 95 gold the sun lamp in home slot 5 cannot be bought. The 10-gold reward lifts gold
		// to 105, and the buy button turning interactable shows the home list was refreshed.
		Data.SetGold(95);
		Data.SetSeed(0);
		host.Run("room", "wait 1", "click btnInappShop", "wait 1");
		UIRoomShopItem sunLamp = ((UIInappHomeSlot_shopDataLv)Home.slotlist[5]).shopItem;
		Assert.False(sunLamp.btnBuy_open.interactable);

		string outp = host.Run("click slot_adsGold/btnClick", "wait 1");
		Assert.Contains("[ad] rewarded video shown (unity): finished", outp);
		Assert.Contains("[msgbox] You received 10 gold!", outp);
		Assert.Equal(105, Data.getGold);
		Assert.True(sunLamp.btnBuy_open.interactable);

		// Seeds start at 0, so the 1,500-seed reward leaves exactly 1500, and an adshow_count of 2
		// counts both finished videos. After the boot with false, gold must still read 105.
		outp = host.Run("click btnCenterOk", "click slot_adsSeed/btnClick", "wait 1");
		Assert.Contains("[msgbox] You received 1,500 seeds!", outp);
		Assert.Equal(1500, Data.getSeed);
		Assert.Equal(2, XcSingleton<GameInfoMgr>.Instance.misstionData.adshow_count);

		TestGame.Boot(false);
		Assert.Equal(105, Data.getGold);
	}

	[Fact]
	public void RewardedVideo_FallsBackToAdColonyWhenUnityCannotShow()
	{
		GameHost host = OpenShop();
		long seed = Data.getSeed;
		// With Unity not ready, the click must skip Unity entirely and play the AdColony video,
		// which grants the same 1,500 seeds.
		Advertisement.SetReadyForTest(false);

		string outp = host.Run("click slot_adsSeed/btnClick", "wait 1");
		Assert.DoesNotContain("(unity)", outp);
		Assert.Contains("[ad] rewarded video shown (adcolony): finished", outp);
		Assert.Contains("[msgbox] You received 1,500 seeds!", outp);
		Assert.Equal(seed + 1500, Data.getSeed);
	}

	[Fact]
	public void RewardedVideo_SkippedOrUnavailableGrantsNothing()
	{
		GameHost host = OpenShop();
		long gold = Data.getGold;
		// A skipped Unity video must not fall through to AdColony, unlike a Unity ad that is not
		// ready.
		Advertisement.SetResultForTest(ShowResult.Skipped);

		string outp = host.Run("click slot_adsGold/btnClick", "wait 1");
		Assert.Contains("[ad] rewarded video shown (unity): skipped", outp);
		Assert.DoesNotContain("adcolony", outp);

		Advertisement.SetReadyForTest(false);
		AdColony.SetVideoAvailableForTest(false);
		// outp gathers both runs, so the absent [msgbox] and the unchanged gold cover both the
		// skip and the case where neither network can show.
		outp += host.Run("click slot_adsGold/btnClick", "wait 1");
		Assert.DoesNotContain("[msgbox]", outp);
		Assert.Equal(gold, Data.getGold);
	}

	[Fact]
	public void Banner_ShownInTheRoomUnlessNoAdsIsBought()
	{
		GameHost host = TestGame.Boot();
		Assert.DoesNotContain("[ad]", host.Run("start 1", "wait 2", "main"));
		Assert.Contains("[ad] banner shown (admob, BANNER, LowerCenter)", host.Run("room"));

		// The purchase is set before the next boot, so the new session starts already owning
		// remove_ads.
		Store.SetBoughtForTest("remove_ads");
		host = TestGame.Boot();
		Assert.DoesNotContain("[ad] banner", host.Run("room", "wait 1"));
	}

	[Fact]
	public void Interstitial_ShownAtSomeStageResultsUnlessNoAdsIsBought()
	{
		GameHost host = TestGame.Boot();
		int shown = 0, results = 0;
		// Tries one stage result at a time, up to 40, and stops at the first one that shows an
		// interstitial. shown therefore ends at 0 or 1, and the test fails if none appears within
		// 40 results.
		while (shown == 0 && results < 40)
		{
			shown = Interstitials(host, 1);
			results++;
		}
		Assert.Equal(1, shown);

		Store.SetBoughtForTest("remove_ads");
		host = TestGame.Boot();
		Assert.Equal(0, Interstitials(host, 20));
	}

	[Fact]
	public void Purchases_UnpaidGivesNothing_APaidEventIsGivenAndItsReceiptRecorded_RestoreBringsItBack()
	{
		GameHost host = TestGame.Boot();
		// The casts and price checks require this path to leave the two event offers in home slots
		// 2 and 3.
		host.Run("click btnOption", "click btnPost", "click btnPost", "wait 3", "room", "wait 1", "click btnInappShop", "wait 1");
		UIInappHomeSlot_event event1 = (UIInappHomeSlot_event)Home.slotlist[2];
		UIInappHomeSlot_event event2 = (UIInappHomeSlot_event)Home.slotlist[3];
		Assert.Equal("$1.99", event1.textMoney.text);
		Assert.Equal("$4.99", event2.textMoney.text);
		long gold = Data.getGold, seed = Data.getSeed;

		// While payments fail, both purchases cancel and nothing changes: no currency is added,
		// there is no buy data 500, the button is still visible and there is no receipt.
		string outp = host.Run("click slot_event1/btnClick", "click slot_event2/btnClick", "wait 1");
		Assert.Contains("[billing] purchase cancelled: event_package_1", outp);
		Assert.Contains("[billing] purchase cancelled: event_package_2", outp);
		Assert.Equal(gold, Data.getGold);
		Assert.Equal(seed, Data.getSeed);
		Assert.Null(Info.shopData.GetBuyData(500));
		Assert.True(event1.btnClick.gameObject.activeSelf);
		Assert.Equal("", HttpMgr.Instance.inapp.receipt);

		// Once paid, only event 1 counts as bought. The sunshine speed becomes 0.5, and
		// StandInServer maps this user's stored receipt back to event_package_1.
		Store.SetPaidForTest(true);
		host.Run("click slot_event1/btnClick", "wait 1");
		Assert.False(event1.btnClick.gameObject.activeSelf);
		Assert.True(event1.imgComplete.activeSelf);
		Assert.True(event2.btnClick.gameObject.activeSelf);
		Assert.Equal(0.5f, Info.GetSunshineAddSpeed());
		Assert.Equal("event_package_1", StandInServer.ProductOfReceipt(HttpMgr.Instance.GameUserID, HttpMgr.Instance.inapp.receipt));

		// The restore on a fresh boot reports event_package_1 but hides no banner, because that
		// product is not remove_ads. The later boot must still find buy data 500.
		outp = TestGame.Boot().Run("click btnOption", "wait 1", "click btnInappReset");
		Assert.Contains("[billing] restore: event_package_1", outp);
		Assert.DoesNotContain("banner hidden", outp);
		TestGame.Boot(false);
		Assert.NotNull(Info.shopData.GetBuyData(500));
	}

	[Fact]
	public void Restore_OfAnOwnedNoAdsProductTakesTheBannerAway()
	{
		GameHost host = TestGame.Boot();
		host.Run("room", "wait 1");
		// remove_ads becomes owned only after the banner has shown in this session, so the restore
		// itself has to take the banner down.
		Store.SetBoughtForTest("remove_ads");

		string outp = host.Run("main", "click btnOption", "wait 1", "click btnInappReset");
		Assert.Contains("[billing] restore: remove_ads", outp);
		Assert.Contains("[ad] banner hidden (admob)", outp);
		Assert.DoesNotContain("[ad] banner", host.Run("room", "wait 1"));
	}
}
