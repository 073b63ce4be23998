/*
 * Tests the option screen and the HTTP layer together, using the booted game host and the
 * StandInServer. UI steps go through host.Run scripts, and the printed output is searched for
 * tagged lines such as [msgbox], [url] and [signin]. Server answers are queued per path with
 * AnswerNext before a request is sent. Sign-in has to come before login, so most server tests
 * first press a post or save button twice and then wait. Settings and missions are read back from
 * ObscuredPrefs, the game singletons and the shared HttpMgr.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class OptionServerTests
{
    // Each test meets an empty server.
    public OptionServerTests()
    {
        StandInServer.Stop();
    }

    static T Find<T>(string name) where T : Component
    {
        // Several objects can share a name, so this picks the first one that actually carries a T.
        return EngineHost.AllObjects.Where(go => go.name == name).Select(go => go.GetComponent<T>()).First(c => null != c);
    }

    static bool IsActive(string name)
    {
        return EngineHost.AllObjects.First(go => go.name == name).activeSelf;
    }

    static string Text(int id)
    {
        // Newlines are replaced by spaces so the text can match the single-line [msgbox] output.
        return XcSingleton<TableMgr>.Instance.stringTable.GetText(id).Replace("\n", " ");
    }

    static GameHost LoggedIn(out string printed)
    {
        GameHost host = TestGame.Boot();
        // The first btnPost only signs in and the second starts the login. The three-second wait
        // lets the login and the following post check finish. The quiet post check prints no box,
        // and the Posts test reads that output through printed.
        printed = host.Run("click btnOption", "click btnPost", "click btnPost", "wait 3");
        Assert.True(HttpMgr.Instance.isInit);
        return host;
    }

    /// <summary>
    /// With no path, the server gives its default answer. With a path, the given answer is served
    /// once for that path.
    /// </summary>
    static string Send(GameHost host, HttpBase http, string path = null, string answer = null)
    {
        if (null != path)
            StandInServer.AnswerNext(path, answer);
        HttpMgr.Instance.SendHttp(http);
        return host.Run("wait 2");
    }

    static GameDataManagement Game { get { return XcSingleton<GameInfoMgr>.Instance.gameData; } }

    [Fact]
    public void Options_SetSoundBatteryLinksRankSensitivityLanguageAndOpenTheTutorial()
    {
        GameHost host = TestGame.Boot();
        host.Run("click btnOption");
        // Each option button is pressed once, except btnRank. Its first press connects sign-in and
        // its second shows the leaderboard.
        string o = host.Run("toggle toggleSound off", "toggle toggleBgm off", "toggle toggleBattery on",
            "click btnReview", "click btnFacebook", "click btnTwitter", "click btnMiteTia", "click btnSoundPermission",
            "click btnInappReset", "click btnRank", "click btnRank", "click btnAchievement",
            "click btnMoveTouch", "click btnMoveUp", "click btnRotDown", "click touchMoveDlg/btnClose",
            "click btnLanguage", "click btnKorean");

        foreach (string url in new[] { Define.review_url, Define.facebook_url, Define.twitter_url, Define.peachblood_url, Define.soundpermission_url })
            Assert.Contains("[url] " + url, o);
        Assert.DoesNotContain("[sound]", o);
        Assert.Equal(0f, SoundMgr.Instance.getVolume_bgm);
        // Turning the battery toggle on limits the frame rate to 35.
        Assert.Equal(35, Application.targetFrameRate);
        Assert.Contains("[billing] restore", o);
        Assert.Contains("[signin] Google Play connected", o);
        Assert.Contains("[signin] leaderboard rank_collect shown", o);
        Assert.Contains("[signin] achievements shown", o);
        // Both settings start at the default 2. One btnMoveUp makes movedelta 3 and one btnRotDown
        // makes rotDelta 1.
        Assert.Equal(3, ObscuredPrefs.GetInt("movedelta", 2));
        Assert.Equal(1, ObscuredPrefs.GetInt("rotDelta", 2));
        Assert.Equal(SystemLanguage.Korean, Game.getLanguage);
        Assert.False(IsActive("languageDlg"));

        // Only the tutorial prompt's OK is pressed, and the scene change needs the one-second
        // wait.
        o = host.Run("click btnTutorial", "click btnOk", "wait 1");
        Assert.Contains("[msgbox] 튜토리얼을 다시 시작할까요?", o);
        Assert.Contains("[scene] TutorialScene", o);
    }

    [Fact]
    public void Settings_StayAfterARestart_AndGraphicOffTurnsBloomOffAtTheNextPlay()
    {
        TestGame.Boot().Run("click btnOption", "toggle toggleSound off", "toggle toggleBgm off", "toggle toggleGraphic off", "click btnLanguage", "click btnKorean");

        // Boot(false) keeps the saved data, so the toggles and the language set by the first boot
        // must come back.
        GameHost host = TestGame.Boot(false);
        host.Run("click btnOption");
        Assert.False(Find<Toggle>("toggleSound").isOn);
        Assert.False(Find<Toggle>("toggleBgm").isOn);
        Assert.False(Find<Toggle>("toggleGraphic").isOn);
        Assert.Equal(SystemLanguage.Korean, Game.getLanguage);

        string o = host.Run("start 1", "wait 2");
        Assert.DoesNotContain("[sound]", o);
        // The bloom effect on the main camera follows the graphic toggle only when a play starts.
        Assert.False(Camera.main.GetComponent<BloomOptimized>().enabled);

        host.Run("main", "click btnOption", "toggle toggleGraphic on", "start 1");
        Assert.True(Camera.main.GetComponent<BloomOptimized>().enabled);
    }

    [Fact]
    public void TouchMove_LevelsStayWithinOneToFive_AndSetTheDragRatesAtOnce()
    {
        GameHost host = TestGame.Boot();
        InputActionMgr input = InputActionMgr.instance;
        host.Run("click btnOption", "click btnMoveTouch");
        // Three presses each way push past the ends. Move goes 2→3→4→4 and rot goes 2→1→0→0, so
        // the stored values are indices 0..4 and the text shows index+1.
        for (int i = 0; i < 3; i++)
            host.Run("click btnMoveUp", "click btnRotDown");

        Assert.Equal("5", Find<Text>("textMove").text);
        Assert.Equal("1", Find<Text>("textRot").text);
        Assert.Equal(4, ObscuredPrefs.GetInt("movedelta", 2));
        Assert.Equal(0, ObscuredPrefs.GetInt("rotDelta", 2));
        Func<string, float> rate = n => (float)typeof(InputActionMgr).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(input);
        // Each expected rate is a screen ratio times a per-level factor: 1.6 at the top move
        // level, 0.4 at the bottom rot level. Reflection reads the private fields right after the
        // clicks, with no wait in between.
        Assert.Equal(1600f / 1280f * 1.6f, rate("_rate_y"), 4);
        Assert.Equal(7500f / 720f * 0.4f, rate("_rate_x"), 4);
    }

    [Fact]
    public void Server_SignInLoginSaveLoadBugReportAndPosts()
    {
        GameHost host = TestGame.Boot();
        // Without sign-in the save button only signs in, so HttpMgr stays uninitialised until the
        // second press.
        string o = host.Run("click btnOption", "click btnSaveData");
        Assert.Contains("[signin]", o);
        Assert.False(HttpMgr.Instance.isInit);

        host.Run("click btnSaveData", "wait 3");
        Assert.True(HttpMgr.Instance.isInit);
        // The StandInServer hands out user ID 1. The server time must be within a minute of the
        // local clock.
        Assert.Equal(1, HttpMgr.Instance.GameUserID);
        Assert.NotEqual("", HttpMgr.Instance.saveTime);
        Assert.True(Math.Abs((HttpMgr.Instance.GetCurrentTime() - DateTime.Now).TotalMinutes) < 1);
        // The login's post check finds waiting posts and turns the alarm on.
        Assert.True(IsActive("alarmPost"));

        long gold = Game.getGold;
        // Save asks first (entry 45). After OK and the reply, entry 48 is shown.
        o = host.Run("click btnSaveData", "click btnOk", "wait 1");
        Assert.Contains("[msgbox] " + Text(45), o);
        Assert.Contains("[msgbox] " + Text(48), o);

        Game.SetGold(5);
        DateTime t = DateTime.Parse(HttpMgr.Instance.saveTime);
        o = host.Run("click btnLoadData", "click btnOk", "wait 1");
        // The load prompt appends the last save time without zero padding, for example (2024.3.5
        // 9:7) style fields taken from the parsed saveTime.
        Assert.Contains(string.Format("[msgbox] {0} ({1}.{2}.{3} {4}:{5})", Text(46), t.Year, t.Month, t.Day, t.Hour, t.Minute), o);
        Assert.Contains("[msgbox] " + Text(55), o);
        // Gold had been set to 5 locally, and the loaded data restores the saved amount.
        Assert.Equal(gold, Game.getGold);

        o = host.Run("click btnBugSend", "type inputDest The room does not open", "click bugDlg/btnSend", "wait 1");
        Assert.Contains("[msgbox] " + Text(54), o);

        // Opening posts shows the count of two, and OK receives them. The test expects 10 more
        // gold and the alarm turned off.
        o = host.Run("click btnPost", "wait 1", "click btnOk", "wait 1");
        Assert.Contains("[msgbox] " + string.Format(Text(58), 2), o);
        Assert.Contains("[msgbox] " + Text(59), o);
        Assert.Equal(gold + 10, Game.getGold);
        Assert.False(IsActive("alarmPost"));
    }

    [Fact]
    public void EachRequest_ShowsTheBusyTextAndUnknownCodes()
    {
        string printed;
        GameHost host = LoggedIn(out printed);
        HttpMgr http = HttpMgr.Instance;
        var requests = new (HttpBase, string)[] { (http.login, "/user/login"), (http.saveGameData, "/user/saveData"),
            (http.loadGameData, "/user/loadData"), (http.postInfo, "/post/info"), (http.postReceive, "/post/receive"),
            (http.bugAdd, "/bug/add"), (http.inapp, "/inapp/add") };
        // Result 100 must show string entry 52 for every listed request. Result 7 shows the
        // unknown-error box with the code, except bug add, which stays silent. Whatever the
        // answer, isConnecting must be cleared.
        foreach (var (request, path) in requests)
        {
            Assert.Contains("[msgbox] " + Text(52), Send(host, request, path, "{\"result\":100}"));
            string unknown = Send(host, request, path, "{\"result\":7}");
            if (request == http.bugAdd)
                Assert.DoesNotContain("[msgbox]", unknown);
            else
                Assert.Contains("[msgbox] 알수없는 에러 : 7", unknown);
            Assert.False(http.isConnecting);
        }
        // The user request does not get entry 52 for 100. It reports 100 as an unknown code.
        Assert.Contains("[msgbox] 알수없는 에러 : 100", Send(host, http.userInfo, "/user", "{\"result\":100}"));
        // A reply without a result field is reported as code -1.
        Assert.Contains("[msgbox] 알수없는 에러 : -1", Send(host, http.saveGameData, "/user/saveData", "{}"));
        // No error path may leave the loading overlay open.
        Assert.Null(MonoSingletonBase<UIMsgBoxMgr>.instance.loading);
    }

    [Fact]
    public void Login_WithoutATokenFails_AndAServerThatIsDownShowsTheNetworkError()
    {
        GameHost host = TestGame.Boot();
        host.Run("click btnOption", "click btnPost");
        // A login answered with result 0 still fails with code 100, and isInit stays false.
        StandInServer.AnswerNext("/user/login", "{\"result\":0}");
        Assert.Contains("[msgbox] 알수없는 에러 : 100", host.Run("click btnPost", "wait 3"));
        Assert.False(HttpMgr.Instance.isInit);

        // With the server stopped, the request fails at the network level and shows entry 51.
        StandInServer.Stop();
        string o = host.Run("click btnPost", "wait 1");
        Assert.Contains("[msgbox] " + Text(51), o);
        Assert.False(HttpMgr.Instance.isConnecting);
    }

    [Fact]
    public void Load_BeforeAnySaveFindsNothing_AndAMissingSaveTimeKeepsTheLast()
    {
        string printed;
        GameHost host = LoggedIn(out printed);
        // Loading before any save finds nothing and shows entry 56.
        Assert.Contains("[msgbox] " + Text(56), Send(host, HttpMgr.Instance.loadGameData));

        Send(host, HttpMgr.Instance.saveGameData);
        string saveTime = HttpMgr.Instance.saveTime;
        GameInfoMgr info = XcSingleton<GameInfoMgr>.Instance;
        // The reply mirrors the current data sections but has no saveTime key. After loading,
        // saveTime must keep the value from the save.
        string full = MiniJSON.Json.Serialize(new Dictionary<string, object> { { "result", 0L }, { "gameData", info.GetData_gameData() },
            { "shopData", info.GetData_shopdata() }, { "collectData", info.GetData_collectdata() }, { "misstionData", info.GetData_misstionData() } });
        long gold = Game.getGold;
        Game.SetGold(5);

        Assert.Contains("[msgbox] " + Text(55), Send(host, HttpMgr.Instance.loadGameData, "/user/loadData", full));
        Assert.Equal(gold, Game.getGold);
        Assert.Equal(saveTime, HttpMgr.Instance.saveTime);
    }

    [Fact]
    public void Posts_TheQuietCheckOnlyFillsTheAlarm_AndOnlyReceivedOnesAreGiven()
    {
        string printed;
        GameHost host = LoggedIn(out printed);
        var posts = HttpMgr.Instance.postInfo.postDataList;
        // The login's quiet post check already filled two posts without printing a box.
        Assert.Equal(2, posts.Count);
        Assert.DoesNotContain("[msgbox]", printed);

        string o = Send(host, HttpMgr.Instance.postInfo, "/post/info",
            "{\"result\":0,\"postList\":[{\"postID\":1,\"title\":\"Gold\",\"rewardType\":\"gold\",\"amount\":10},{\"postID\":2,\"title\":\"Seed\",\"rewardType\":\"seed\",\"amount\":500}]}");
        // An explicit post check shows entry 58 with the post count, here 2.
        Assert.Contains("[msgbox] " + string.Format(Text(58), 2), o);
        Assert.Equal(new long[] { 1, 2 }, posts.Select(p => p.postID));

        long gold = Game.getGold, seed = Game.getSeed;
        o = Send(host, HttpMgr.Instance.postReceive, "/post/receive",
            "{\"result\":0,\"receiveList\":[{\"postID\":1,\"title\":\"Gold\",\"rewardType\":\"gold\",\"amount\":10}]}");
        // Only post 1 is in receiveList, so only its 10 gold is given. Seed stays the same, post 2
        // stays listed and the alarm stays on.
        Assert.Contains("[msgbox] " + Text(59) + " Gold : gold 10", o);
        Assert.Equal(gold + 10, Game.getGold);
        Assert.Equal(seed, Game.getSeed);
        Assert.Equal(new long[] { 2 }, posts.Select(p => p.postID));
        Assert.True(IsActive("alarmPost"));

        // An empty post list shows entry 57 and turns the alarm off.
        Assert.Contains("[msgbox] " + Text(57), Send(host, HttpMgr.Instance.postInfo, "/post/info", "{\"result\":0}"));
        Assert.False(IsActive("alarmPost"));
    }

    [Fact]
    public void BugReport_EmptyTextSendsNothing_AndTheSameReportAgainIsAlreadyReceived()
    {
        string printed;
        GameHost host = LoggedIn(out printed);
        host.Run("click btnBugSend");
        // Sending with empty text makes no request, and the dialog stays open.
        Assert.DoesNotContain("[msgbox]", host.Run("click bugDlg/btnSend", "wait 1"));
        Assert.True(IsActive("bugDlg"));

        Assert.Contains("[msgbox] " + Text(54), host.Run("type inputDest crash", "click bugDlg/btnSend", "wait 1"));
        Assert.False(IsActive("bugDlg"));
        // Sending the same text again is answered with entry 53 instead of 54.
        Assert.Contains("[msgbox] " + Text(53), host.Run("click btnBugSend", "type inputDest crash", "click bugDlg/btnSend", "wait 1"));
    }
}
