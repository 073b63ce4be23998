/*
 * Drives a booted game through a GameHost with text commands (start, wait, tap, drag, click, key,
 * show). It checks the text each Run returns and the live singleton state it reaches. The tests
 * cover the stage flow over three waves, timeouts, traps, camera drags, pause, event chains, the
 * tutorial and tap rules. Each test starts with TestGame.Boot(); a later Boot(false) checks which
 * values survive a second boot. The wait lengths are worked out from the stage timings given in
 * the comments, so changing table playtimes moves these numbers.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StageTests
{
	/// <summary>
	/// Captures the two signed integers after "at": a line "target a type 2 at -12 340" gives "-12
	/// 340", which is appended to "tap " unchanged.
	/// </summary>
	static readonly Regex s_target = new Regex(@"target \S+ type \d+ at (-?\d+ -?\d+)");

	static string[] Targets(GameHost host)
	{
		// Runs "show" and returns group 1 of each match in dump order; with no target lines the
		// array is empty, so the helpers tap nothing.
		return s_target.Matches(host.Run("show")).Select(m => m.Groups[1].Value).ToArray();
	}

	// Taps the wave's targets in their listed (mission) order.
	static string Clear(GameHost host)
	{
		// Every position comes from one "show" taken before any tap, and the text of each tap is
		// concatenated in that order.
		return string.Concat(Targets(host).Select(p => host.Run("tap " + p)));
	}

	/// <summary>
	/// Both shortcuts resolve their singleton on every access, so after a second Boot they read the
	/// new instances.
	/// </summary>
	static GameLogicMgr Logic { get { return MonoSingletonBase<GameLogicMgr>.instance; } }
	static GameDataManagement Data { get { return XcSingleton<GameInfoMgr>.Instance.gameData; } }

	static bool Playing(string clip)
	{
		// Checks the AudioSource components of every object in EngineHost.AllObjects and is true
		// only when one is playing a clip with exactly this name; sources with no clip are
		// skipped.
		return EngineHost.AllObjects.SelectMany(g => g.GetComponents<AudioSource>()).Any(a => a.isPlaying && a.clip != null && a.clip.name == clip);
	}

	static int Count(string text, string part)
	{
		// Escaping keeps brackets such as "[sound]" literal; the result is the number of
		// non-overlapping occurrences.
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	[Fact]
	public void NormalStage_ThreeWavesToResultWithRewardSaved()
	{
		GameHost host = TestGame.Boot();
		// Gold and seed are summed so that one later difference holds the currency reward,
		// whichever of the two it lands in.
		long purse = Data.getGold + Data.getSeed;
		int collected = XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectCount();
		string o = host.Run("start 1", "wait 3.2");
		o += host.Run("tap " + Targets(host)[0]);
		// One hit on the first listed target puts mission slot 0 into MOVE.
		Assert.Equal(UIPlayMisstionSlot.eSTATE.MOVE, UIPlayDlg.instance.misstionList.slotList[0].m_state);
		// The second wave's models have no Animation: it opens, starts its slots' move logic and
		// plays all the same.
		Stage plain = MonoSingletonBase<StageMgr>.instance.stageWaveList[1];
		foreach (Animation a in plain.gameObject.GetComponentsInChildren<Animation>(true))
			Object.DestroyImmediate(a);
		plain.ani = null;
		foreach (StageSlot slot in plain.gameObject.GetComponentsInChildren<StageSlot>(true))
		{
			// A random-move logic with speed 0 gives each slot a move logic that never travels, so
			// the wave-2 check below depends only on the logic having started.
			StageLogic_randomMove still = slot.gameObject.AddComponent<StageLogic_randomMove>();
			still.speed = 0f;
			slot.stageLogic = still;
		}
		// Each pass clears the open wave and waits 4 s; at w == 1 the stripped second wave is
		// open, and every mover in waveRightList must be running.
		for (int w = 0; w < 3; w++)
		{
			if (w == 1)
				Assert.All(Logic.waveRightList, s => Assert.False(s.mover.isStop));
			o += Clear(host) + host.Run("show", "wait 4");
		}
		o += host.Run("show");

		// 3 waves × 4 targets = 12 success sounds, so every target in every wave must register.
		Assert.Equal(12, Count(o, "[sound] play_touch_success"));
		Assert.Contains("logic wave  wave 1/3  stars 1", o);
		Assert.Contains("logic result  wave 3/3  stars 3", o);
		Assert.Contains("open resultDlg", o);
		Assert.Contains("[sound] play_result_successx3", o);
		// Group 1 at three stars: 800 seed or a new creature.
		long seedGain = Data.getGold + Data.getSeed - purse;
		int collectGain = XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectCount() - collected;
		// The two allowed outcomes rule each other out: 800 with no new collection entry, or 0
		// with exactly one.
		Assert.True(seedGain == 800 && collectGain == 0 || seedGain == 0 && collectGain == 1, seedGain + " " + collectGain);
		long saved = Data.getSeed;

		// btnNext may load any of Stage_1_1, Stage_1_2 or Stage_1_3.
		Assert.Matches(@"\[scene\] Stage_1_[123]", host.Run("click btnNext", "wait 1.5"));

		// The second boot must bring back the seed and the collection count reached after the
		// reward.
		TestGame.Boot(false);
		Assert.Equal(saved, Data.getSeed);
		Assert.Equal(collected + collectGain, XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectCount());
	}

	[Fact]
	public void TimeOut_LosesStarWithHeartCountdownThenFails()
	{
		GameHost host = TestGame.Boot();
		// 3 + 26.5 s shows the heart countdown at 3 with no fall yet; 4 s later the heart falls
		// and the star is lost.
		string heart = host.Run("start 1", "wait 3", "wait 26.5", "show");
		Assert.Contains("readyCount_heart 3", heart);
		Assert.DoesNotContain("play_heart_fall", heart);
		Assert.Contains("[sound] play_heart_fall", host.Run("wait 4"));
		Assert.False(Logic.IsSuccStar());

		// 33 s more runs the 60 s clock out: time 60.0/60, wave 1 and 0 stars.
		string o = host.Run("wait 33", "show");
		Assert.Contains("[sound] play_danger (loop)", o);
		Assert.Contains("logic result  wave 1/3  stars 0  time 60.0/60", o);
		Assert.Contains("open resultDlg", o);
		Assert.Contains("[sound] play_result_fail", o);
		Assert.False(Logic.isSuccess);
		Assert.True(UIPlayDlg.instance.resultDlg.failed[0].activeSelf);
		// After a failure btnNext is not active, so the player can only replay or leave.
		Assert.Contains("no active button named btnNext", host.Run("click btnNext"));

		// Replay reloads Stage_1_1 in its ready state with time back at 0.0.
		o = host.Run("click btnReplay_Failed", "wait 1.5", "show");
		Assert.Contains("[scene] Stage_1_1", o);
		Assert.Contains("logic ready  wave 1/3  stars 0  time 0.0/60", o);
		// 66 s lets the replayed stage time out again before btnRoom is clicked.
		Assert.Contains("[scene] RoomScene", host.Run("wait 66", "click btnRoom", "wait 1.5"));
	}

	[Fact]
	public void Traps_FireWithCountdownsPoisonFlipsIceBlocksAllStayOpenUntilTheNextWave()
	{
		// Stage 12, wave 1 (50 s): light at 10 s, poison at 25 s, ice at 40 s.
		GameHost host = TestGame.Boot();
		// 6.5 s into wave 1 is 3.5 s before the light trap at 10 s, so its countdown shows 3; 4 s
		// later it fires.
		Assert.Contains("readyCount_light 3", host.Run("start 12", "wait 3", "wait 6.5", "show"));
		string o = host.Run("wait 4", "show");
		Assert.Contains("[sound] play_trap (loop)", o);
		Assert.Matches(@"open [^\n]*lightAction_1", o);

		// At 21.5 s the poison countdown shows, and at 25.5 s poison is open while light is still
		// open.
		o = host.Run("wait 11", "show");
		Assert.Contains("readyCount_poison 3", o);
		Assert.Contains("lightAction_1", o);
		o = host.Run("wait 4", "show");
		Assert.Contains("[sound] play_trap (loop)", o);
		Assert.Contains("poisonAction_1", o);
		host.Run("drag 100 600 400 600");
		// The same rightward drag gives turn +104.2 in the camera test; under poison it must go
		// below -100.
		Assert.True(Logic.m_targetX.getValue < -100f, "poison turns the other way: " + Logic.m_targetX.getValue);

		// At 36 s the ice countdown shows and at 40 s ice opens; after that neither a horizontal
		// nor a vertical drag changes turn or height.
		o = host.Run("wait 10.5", "show");
		Assert.Contains("readyCount_ice 3", o);
		o = host.Run("wait 4", "show");
		Assert.Contains("iceAction_1", o);
		float turn = Logic.m_targetX.getValue, height = Logic.m_targetMoveY.getValue;
		host.Run("drag 100 600 400 600", "drag 300 600 300 800");
		Assert.Equal(turn, Logic.m_targetX.getValue);
		Assert.Equal(height, Logic.m_targetMoveY.getValue);

		// Clearing wave 1 closes all three traps at once and stops the looping trap sound.
		o = Clear(host) + host.Run("show");
		Assert.Contains("logic wave  wave 1/3", o);
		Assert.DoesNotMatch("lightAction_1|poisonAction_1|iceAction_1", o);
		Assert.False(Playing("play_trap"));
	}

	[Fact]
	public void Camera_DragTurnsAndMovesClampedResetAndRatesFromSavedLevels()
	{
		GameHost host = TestGame.Boot();
		// A 300 px rightward drag gives turn 104.2 and a 100 px downward drag gives height -4.2.
		host.Run("start 1", "wait 3.2", "drag 100 600 400 600", "drag 300 600 300 700");
		Assert.Contains("camera turn 104.2 height -4.2", host.Run("show"));
		// A 1000 px drag stops at height -10.0, the clamp.
		host.Run("drag 300 200 300 1200");
		Assert.Contains("height -10.0", host.Run("show"));
		Assert.Contains("camera turn 0.0 height 0.0", host.Run("click btnReset", "show"));

		// These option clicks change saved levels; after the second boot the same drags give 166.7
		// and -2.9 instead of 104.2 and -4.2.
		host.Run("main", "click btnOption", "wait 1", "click btnMoveTouch", "click btnRotUp", "click btnRotUp", "click btnMoveDown");
		host = TestGame.Boot(false);
		host.Run("start 1", "wait 3.2", "drag 100 600 400 600", "drag 300 600 300 700");
		Assert.Contains("camera turn 166.7 height -2.9", host.Run("show"));
	}

	[Fact]
	public void Pause_BackKeyAndButtonResumeAfterCurtainMenuRoom()
	{
		GameHost host = TestGame.Boot();
		host.Run("start 1", "wait 3.2", "key Escape");
		// Escape pauses play, so playTime must stay the same across the next 3 s.
		float time = Logic.playTime;
		string o = host.Run("wait 3", "show");
		Assert.Contains("logic play (paused)", o);
		Assert.Contains("open pauseDlg", o);
		Assert.Equal(time, Logic.playTime);

		// btnClose does not resume at once: isPause is still true until the 2.5 s wait, and then
		// playTime moves again.
		host.Run("click btnClose");
		Assert.True(Logic.isPause);
		o = host.Run("wait 2.5", "show");
		Assert.False(Logic.isPause);
		Assert.DoesNotContain("pauseDlg", o);
		Assert.True(Logic.playTime > time);

		// From the pause dialog btnMenu leads to MainScene, and btnRoom after Escape leads to
		// RoomScene.
		Assert.Contains("[scene] MainScene", host.Run("click btnPause", "wait 1.5", "click btnMenu", "wait 1.5"));
		Assert.Contains("[scene] RoomScene", host.Run("start 1", "wait 3.2", "key Escape", "wait 1.5", "click btnRoom", "wait 1.5"));
	}

	[Fact]
	public void EventChain_PlaysGroupToEventResultAndReplayCostRises()
	{
		GameHost host = TestGame.Boot();
		long seed = Data.getSeed;
		string o = host.Run("event 1", "wait 3.2");
		// Three event stages of three waves each; the waits in front of Clear are worked out from
		// the timings in the comment below.
		for (int s = 0; s < 3; s++)
			for (int w = 0; w < 3; w++)
			{
				// The first stage ends under its ice trap (20 s); the last stage's first wave is
				// cleared after its star window (24 s).
				o += host.Run(s == 0 && w == 2 ? "wait 21" : s == 2 && w == 0 ? "wait 26" : "wait 0") + Clear(host) + host.Run("show", "wait 4");
				// After the last wave of stages 1 and 2, 2.5 s more lets Event_1_2 and then
				// Event_1_3 load.
				if (w == 2 && s < 2)
					o += host.Run("wait 2.5");
				// When the first stage ends under its ice trap, the trap loop must stop.
				if (w == 2 && s == 0)
					Assert.False(Playing("play_trap"));
			}
		o += host.Run("show");
		Assert.Contains("[scene] Event_1_2", o);
		Assert.Contains("[scene] Event_1_3", o);
		Assert.Contains("logic evnet_change", o);
		Assert.Contains("logic result  wave 3/3  stars 3", o);
		Assert.Contains("open eventResultDlg", o);
		Assert.Contains("[sound] play_result_successx3", o);
		// The event reward is either 3000 seed or collection entry 12.
		Assert.True(Data.getSeed == seed + 3000 || null != XcSingleton<GameInfoMgr>.Instance.collectData.GetCollectData(12));

		// Gold is set to 100 so the costs are exact: the first replay costs 20; 3.2 + 43 s lets
		// that run time out into a failed event result; the second replay costs 40 more.
		Data.SetGold(100);
		long gold = Data.getGold;
		o = host.Run("click btnRePlay", "wait 3.2", "wait 43", "show");
		Assert.Equal(gold - 20, Data.getGold);
		Assert.Contains("[scene] Event_1_1", o);
		Assert.Matches(@"open [^\n]*eventResultDlg", o);
		Assert.Contains("[sound] play_result_fail", o);
		host.Run("click btnRePlay");
		Assert.Equal(gold - 20 - 40, Data.getGold);
	}

	[Fact]
	public void Tutorial_FromOptionAfterAStagePlaysTheTutorialMapWithoutTimerOrPause()
	{
		GameHost host = TestGame.Boot();
		// Starting stage 1 before the option tutorial checks that the tutorial can be entered
		// after a stage; it loads map record 900.
		string o = host.Run("start 1", "main", "click btnOption", "wait 1", "click btnTutorial", "click btnOk", "wait 2", "show");
		Assert.Contains("[scene] TutorialScene", o);
		Assert.Contains("UITutorialPopupDlg", o);
		Assert.Equal(900, GameBaseMgr.Instance.getMapRecord.index);
		// The tutorial shows no pause button and hides the play timer.
		Assert.Contains("no active button named btnPause", host.Run("click btnPause"));
		Assert.False(UIPlayDlg.instance.playTimer.gameObject.activeSelf);

		o = host.Run("click btnClose", "wait 3.2", "wait 40", "show");
		// After 40 s the time still reads 0.0/600, so the tutorial clock does not advance.
		Assert.Contains("logic play  wave 1/3  stars 0  time 0.0/600", o);
		Assert.DoesNotContain("UITutorialPopupDlg", o);
		for (int w = 0; w < 3; w++)
			o += Clear(host) + host.Run("wait 4");
		o += host.Run("wait 2", "show");
		Assert.Contains("logic result  wave 3/3  stars 3", o);
		Assert.Contains("open resultDlg", o);
		Assert.Contains("[scene] MainScene", host.Run("click btnMain", "wait 1.5"));
	}

	[Fact]
	public void TutorialPopup_ShowsOnceUntilOptionTutorialResetsIt()
	{
		GameHost host = TestGame.Boot();
		// The room popup shows on the first visit, not on the second, and again after the option
		// tutorial with btnOk.
		Assert.Contains("UITutorialPopupDlg", host.Run("room", "wait 1", "show"));
		Assert.DoesNotContain("UITutorialPopupDlg", host.Run("main", "room", "wait 1", "show"));
		host.Run("main", "click btnOption", "wait 1", "click btnTutorial", "click btnOk", "wait 2");
		Assert.Contains("UITutorialPopupDlg", host.Run("room", "wait 1", "show"));
	}

	[Fact]
	public void StarWindow_WaveAfterItAddsNoStarAndEventStageHasNoHeart()
	{
		GameHost host = TestGame.Boot();
		// 34 s into wave 1, clearing it gives 0 stars; the next wave, cleared at once, brings the
		// count to 1.
		host.Run("start 1", "wait 3", "wait 31");
		Assert.Contains("logic wave  wave 1/3  stars 0", Clear(host) + host.Run("show"));
		host.Run("wait 4");
		Assert.Contains("logic wave  wave 2/3  stars 1", Clear(host) + host.Run("show"));

		// At the same point in an event stage no heart countdown appears.
		Assert.DoesNotContain("readyCount_heart", host.Run("event 1", "wait 3", "wait 21.5", "show"));
	}

	[Fact]
	public void WaveSuccess_NeedsAllFourAndMissesDrainTheTapGauge()
	{
		GameHost host = TestGame.Boot();
		host.Run("start 1", "wait 3.2");
		string[] targets = Targets(host);
		// Three of four hits leave wave 1 in play.
		string o = string.Concat(targets.Take(3).Select(p => host.Run("tap " + p))) + host.Run("show");
		Assert.Contains("logic play  wave 1/3", o);

		// Three misses at 700 60 each play the fail sound; the fourth tap, on a real target, plays
		// the limit sound and does not count.
		o = host.Run("tap 700 60", "tap 700 60", "tap 700 60", "tap " + targets[3], "show");
		Assert.Equal(3, Count(o, "[sound] play_touch_fail"));
		Assert.Contains("[sound] play_touch_limit", o);
		Assert.Contains("logic play  wave 1/3", o);
		// After 2 s the gauge lets taps through again, and the fourth hit clears the wave with one
		// star.
		Assert.Contains("logic wave  wave 1/3  stars 1", host.Run("wait 2", "tap " + targets[3], "show"));
	}

	[Fact]
	public void OneByOne_OnlyTheCurrentTargetIsFound()
	{
		// Stage 8's first wave finds one by one.
		GameHost host = TestGame.Boot();
		host.Run("start 8", "wait 3.2");
		string[] targets = Targets(host);
		// In stage 8 a tap on the second target before the first fails and leaves all 4 targets.
		string o = host.Run("tap " + targets[1], "show");
		Assert.Contains("[sound] play_touch_fail", o);
		Assert.Equal(4, Targets(host).Length);
		// Tapping in listed order finds all four and ends wave 1.
		o = targets.Select(p => host.Run("tap " + p)).Aggregate((a, b) => a + b) + host.Run("show");
		Assert.Equal(4, Count(o, "[sound] play_touch_success"));
		Assert.Contains("logic wave  wave 1/3", o);
	}

	[Fact]
	public void Traps_FireOnPlayTimeNotWhilePausedAtTheirStrength()
	{
		// Stage 7, wave 1 (60 s): light_2 at 15 s.
		GameHost host = TestGame.Boot();
		// 14 s into wave 1 plus 5 s paused: no trap, because only play time counts toward the 15 s
		// trigger.
		string o = host.Run("start 7", "wait 3", "wait 14", "key Escape", "wait 5", "show");
		Assert.DoesNotContain("play_trap", o);
		Assert.DoesNotContain("lightAction", o);
		// Once resumed, light_2 opens within 3 s and is still open 5 s later.
		o = host.Run("click btnClose", "wait 3", "show");
		Assert.Contains("[sound] play_trap (loop)", o);
		Assert.Matches(@"open [^\n]*lightAction_2", o);
		Assert.Contains("lightAction_2", host.Run("wait 5", "show"));
	}
}
