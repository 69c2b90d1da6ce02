/*
 * Runs the game against a local GameServer and checks how its replies land in GameBean, GameData,
 * PlayerPrefs and the lobby, rank and win panels. Each test gets its own server on a free loopback
 * port, and GAME_SERVER_URL points the game at it. Tests seed ServerState before Boot, because
 * booting sends the first requests, and read it afterwards to check what the game uploaded. Until
 * pumps frames with short real sleeps so replies over real HTTP can arrive between frames. Lobby,
 * RankPanel and Win build on Boot and are called inside tests in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using GS = GameServer;

public class ServerTests : SceneTest
{
    /// <summary>
    /// Owned by this test: started in the constructor and stopped in Dispose, and some tests stop
    /// and restart it to simulate the server going down.
    /// </summary>
    readonly GS.Server server;
    /// <summary>
    /// The server's mutable data, shared by reference with the running server, so edits made after
    /// Start still change later replies.
    /// </summary>
    readonly GS.ServerState state;
    /// <summary>
    /// Field initializers run before the constructor body, so this holds the variable's value from
    /// before this test pointed it at its own server; Dispose puts that value back.
    /// </summary>
    readonly string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");

    public ServerTests()
    {
        // Port 0 lets the operating system pick a free port; the listener is stopped right after
        // its port is read so the server can bind the same number.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        server = new GS.Server(((IPEndPoint)l.LocalEndpoint).Port);
        l.Stop();
        server.Start();
        state = server.State;
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
        // Gives these lobby and retry flags known values before any test boots, so every test
        // starts the lobby from the same state.
        chongshiScript.type = -1;
        HUDControl.gameBack = HUDControl.upHero = HUDControl.upWuqi = HUDControl.upDiaoyutan = HUDControl.isOpenDiaoyu = false;
        GameBean.upDataMail = GameBean.upDataMyRank = GameBean.upDataRank = GameBean.upDataFankui = false;
    }

    public override void Dispose()
    {
        chongshiScript.type = -1;
        // Emptied so mail fetched in this test does not carry over into the next one.
        EmailManage.Instant.emailList.Clear();
        server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        // Some tests set NotReachable; this puts back a reachable value before the base teardown
        // checks for exceptions.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        base.Dispose();
    }

    // Frames run at real-time pace until the reply has come back over real HTTP, at most 10 s.
    static bool Until(Func<bool> done)
    {
        // At most 500 frames, each followed by a 20 ms sleep, which gives roughly 10 s of wall
        // time; Sleep always returns false, so only done can end the wait early.
        return Host.RunUntil(() => done() || Sleep(), 500);
    }

    static bool Sleep()
    {
        System.Threading.Thread.Sleep(20);
        return false;
    }

    // Boot into the lobby, with my row on the server's world rank.
    HUDControl Lobby()
    {
        // My row, with score 15000 and the bears string that the rank rows use for avatars, added
        // to the server's world rank before the boot requests it.
        state.worldRank.Add(new GS.WorldRow { uid = MyData.myUid, name = "小熊", score = 15000, level = 6, bears = "1~0~1~0~0~0~1" });
        HUDControl hud = Boot();
        GameBean.ui_yindao = 999;
        HUDControl.huodongIndex = 99;
        // Boot fetches my rank and my mail; waiting for both flags means later taps find that data
        // already loaded.
        Assert.True(Until(() => GameBean.upDataMyRank && GameBean.upDataMail));
        return hud;
    }

    static bool Tip(string text)
    {
        // Compares the whole text of every active Text component, so a tip counts only while it is
        // shown.
        return UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.text == text);
    }

    static GameObject Find(Component root, string name)
    {
        // Passing true includes inactive children; First throws when no child has the name, which
        // fails the test.
        return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    static string[] Texts(params Text[] texts)
    {
        return texts.Select(t => t.text).ToArray();
    }

    [Fact]
    public void ServerTimeOfANewDayResetsTheDailyCountersAndRegeneratesPowerSinceExit()
    {
        Boot();
        // A stale date and non-zero daily counters are saved into the profile, so the next start
        // has something to reset.
        GameBean.severTime = "01/01/2016";
        GameBean.gameNum = GameBean.tiaozhanNum = GameBean.huoyuedu = 5;
        GameBean.power = 0;
        GameBean.isNewDay = false;
        SaveData.save();
        // ExitTime is set three full regeneration periods plus 100 s in the past, so the asserts
        // expect power 0 + 3 = 3 and a timer near 100 s (95 to 110 leaves room for elapsed time).
        PlayerPrefs.SetString("ExitTime", DateTime.Now.AddSeconds(-3 * GameBean.tilihuifuTimeMax - 100).ToString());
        // Clears objects and statics, so the second Boot reads the saved profile the way a new
        // start would.
        FreshProcess();
        Boot();
        Assert.True(Until(() => GameBean.isNewDay));
        Assert.Equal(DateTime.Now.ToString("MM/dd/yyyy"), GameBean.severTime);
        Assert.Equal(0, GameBean.gameNum + GameBean.tiaozhanNum + GameBean.huoyuedu);
        Assert.Equal(3, GameBean.power);
        Assert.InRange(GameBean.tilihuifuTime, 95, 110);
    }

    [Fact]
    public void SwitchesAndTheBillingChannelComeFromTheReply()
    {
        state.switches = "1,1,3,0,0,0,0,1,0,0,0,1,0,0,0,0,0,0";
        Boot();
        Assert.True(Until(() => GameData.kaiguan_XianShiNum == 3));
        Assert.Equal(new[] { 1, 1, 0 }, new[] { GameData.kaiguan_XianShi, GameData.kaiguan_pay_LT, GameData.kaiguan_4Gdownload });
        Assert.Equal("联通", SdkControl.sdkCName);
    }

    [Fact]
    public void NoticesComeAtStartWithTildesAsLineBreaks()
    {
        state.notices = new List<string> { "停服维护~今晚10点", "新活动" };
        Boot();
        Assert.True(Until(() => GameData.noitce.Count == 2));
        Assert.Equal("停服维护\n今晚10点", GameData.noitce[0]);
    }

    [Fact]
    public void ActivityTimesKeepTheRunningOnesAndTheRankActivityFetchesItsDetails()
    {
        // An activity the client must drop: the expected name list below excludes it, while the
        // other entries from the server's defaults stay.
        state.activities.Add(new GS.Activity { id = 4, name = "已结束", start = 1483257600000, end = 1485935999000 });
        Boot();
        Assert.True(Until(() => ActivityManager.Instance.activity_WZDW != null));
        Assert.Equal(new[] { "分享返利", "邀请好友", "王者段位" }, ActivityManager.Instance.list_activityTime.Select(a => a.name));
        Assert.Equal(10, ActivityManager.Instance.activity_WZDW.num[1][1]);
        Assert.True(DateTime.Parse(GameBean.xianshilibaoTime) > DateTime.Now);
    }

    [Fact]
    public void SaveSyncTakesANewerProfileFromTheServerAndUploadsOurs()
    {
        string uid = MyData.myUid;
        // The server answers the sync with this profile as the newer one, so its gold and diamond
        // values replace ours and are saved to PlayerPrefs.
        state.newerProfiles[uid] = JsonNode.Parse("{\"gold\":4321,\"diamond\":12}");
        Boot();
        Assert.True(Until(() => GameBean.gold == 4321));
        Assert.Equal(12, GameBean.diamond);
        Assert.Contains("\"gold\":4321", PlayerPrefs.GetString("GameBean"));
        // A second sync run by hand; the server stores our uploaded profile under
        // profiles[uid]["user"].
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.GetRawData());
        Assert.True(Until(() => state.profiles[uid]["user"] != null));
        Assert.Equal(4321, (int)state.profiles[uid]["user"]["gold"]);
        // Our upload, with no treasure-bowl entries, comes back over a local list that has one: the list is emptied.
        GameBean.jubaopenBean.Add(new jubaopenBean());
        // Sends our own upload back as the newer profile; it has no treasure-bowl entries, so the
        // local entry added above must be cleared.
        state.newerProfiles[uid] = state.profiles[uid]["user"].DeepClone();
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.GetRawData());
        Assert.True(Until(() => GameBean.jubaopenBean.Count == 0));
    }

    // The Ver hot update: a file the server fails to send leaves the version old, so the next check fetches it.
    [Fact]
    public void AHotUpdateFileThatFailsKeepsTheOldVersionAndComesNextTime()
    {
        GameData.oldVer = "0.00.001";
        state.newVer = "0.00.002";
        // Points at a file that is never written, so the server cannot send this one.
        state.files.Add(new GS.HotFile { id = 1, name = "lost.txt", path = Path.Combine(Application.RootFolder, "missing.txt") });
        Boot();
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.getVer_FH());
        Assert.True(Until(() => server.Received.Any(r => r.StartsWith("DownLoad"))));
        // About 50 frames with sleeps (roughly 1 s) for the failed download to settle before
        // checking that the version stayed old.
        Host.RunUntil(Sleep, 50);
        Assert.Equal("0.00.001", GameData.oldVer);
        // Served from text instead of a path, so the next check downloads the file and moves the
        // version on.
        state.files[0].path = null;
        state.files[0].text = "found";
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.getVer_FH());
        Assert.True(Until(() => GameData.oldVer == "0.00.002"));
        Assert.Equal("found", File.ReadAllText(FrameworkInit.downPath + "lost.txt"));
    }

    [Fact]
    public void FileAndVersionListsDownloadTheNewFilesUnderDownPath()
    {
        GameData.oldVer = "0.00.001";
        state.fileVer = "0.00.002";
        // Each list entry ties a file id to a name and version; the HotFile with the same id,
        // added below, supplies the body.
        state.fileList = new JsonArray(JsonNode.Parse("{\"id\":1,\"name\":\"tipsTxt.txt\",\"ver\":\"0.00.002\"}"));
        state.gameVer = "1.0.1";
        state.verList = new JsonArray(JsonNode.Parse("{\"id\":2,\"name\":\"game.bin\",\"ver\":\"1.0.1\"}"));
        state.files.Add(new GS.HotFile { id = 1, name = "tipsTxt.txt", text = "id\ttype\tinfo\n" });
        state.files.Add(new GS.HotFile { id = 2, name = "game.bin", text = "new game" });
        Boot();
        // Both version keys are written to PlayerPrefs only once their files are stored; the wait
        // covers both lists.
        Assert.True(Until(() => PlayerPrefs.GetString(MyHttp.GAME_FILEOLDVER) == "0.00.002" && PlayerPrefs.GetString(MyHttp.GAME_VER) == "1.0.1"));
        Assert.Equal("0.00.002", GameData.oldVer);
        Assert.Equal("id\ttype\tinfo\n", File.ReadAllText(FrameworkInit.downPath + "tipsTxt.txt"));
        Assert.Equal("new game", File.ReadAllText(FrameworkInit.downPath + "game.bin"));
    }

    // The lobby's settings button: the settings panel with its tab number tab tapped.
    static shezhi_panel_Script Settings(HUDControl hud, int tab)
    {
        // The panel is created by the tap, so one frame runs before it is searched for.
        Tap.Click(hud.shezhi);
        Host.Run(1);
        shezhi_panel_Script s = UnityEngine.Object.FindObjectOfType<shezhi_panel_Script>();
        // The tap goes to the parent of top[tab], not to the tab entry itself.
        Tap.Click(s.top[tab].transform.parent.gameObject);
        return s;
    }

    leyuan_panel_Script RankPanel()
    {
        Lobby();
        GameBean.levelBean[0].starTiaozhan = 1;
        GameBean.ui_yindaoLeyuan = 1;
        leyuanScript.Instance.click();
        Assert.True(Until(() => leyuan_panel_Script.Instance != null));
        // One more second of frames lets the panel build its rows from the rank data.
        Host.RunSeconds(1);
        return leyuan_panel_Script.Instance;
    }

    [Fact]
    public void MyRankAndTheWorldRankFillGameDataTheHonourStoneAndTheRankPanel()
    {
        leyuan_panel_Script panel = RankPanel();
        // The stored rank is 2 while the panel text and the honour stone digit show 3, and my row
        // is third in the list below, so the stored rank counts from 0.
        Assert.Equal(2, GameData.myWorldRank.rank);
        HonorStoneRank hs = HonorStoneRank.Instance;
        Assert.Same(hs.NumSprites[3], hs.ScoreNumbers[0].sprite);
        Assert.False(hs.weiShangBang.activeSelf);
        // The achievement entries are located by type 3 and a xuqiu of 10 and of 1; their jindu
        // values are both set from the rank reply.
        int top10 = GameData.chengjiu.FindIndex(c => c.type == 3 && c.xuqiu == 10), top1 = GameData.chengjiu.FindIndex(c => c.type == 3 && c.xuqiu == 1);
        Assert.Equal(new[] { 10, 3 }, new[] { GameBean.chengjiuBean[top10].jindu, GameBean.chengjiuBean[top1].jindu });

        Assert.Equal(new[] { "熊大", "熊二", "小熊", "光头强" }, GameData.worldRank.Select(r => r.name));
        Assert.True(GameBean.upDataRank);
        Assert.Equal(new[] { "3", "小熊", "15000" }, Texts(panel.myRank, panel.myName, panel.myCount));
        Assert.Equal(4, panel.listParent.childCount);
        rankObj_Script[] rows = panel.listParent.GetComponentsInChildren<rankObj_Script>();
        Assert.Same(panel.rank[0], rows[0].rankNum.sprite);
        Assert.Equal("4", rows[3].rankNum1.text);
        // My row is third; the bears string seeded in Lobby gives the avatars touxiang[6] then
        // touxiang[2], and the third avatar slot is hidden.
        Assert.Equal(new[] { panel.touxiang[6], panel.touxiang[2] }, rows[2].touxiang.Take(2).Select(i => i.sprite));
        Assert.False(rows[2].touxiang[2].gameObject.activeSelf);
    }

    [Fact]
    public void RenameRefusesEmptySameAndSensitiveNamesThenRenamesEverywhere()
    {
        leyuan_panel_Script leyuan = RankPanel();
        Assert.True(Tap.Click(Find(leyuan, "gaiming")));
        Host.Run(2);
        setName_Script panel = setName_Script.Instance;
        Assert.Equal("小熊", panel.myName.text);
        GameObject ok = Find(panel, "queding");
        // Each pair is a name and the tip it must raise; null marks a name the panel accepts and
        // sends to the server.
        foreach (string[] c in new[] { new[] { "", "请输入昵称" }, new[] { "小熊", "昵称相同" }, new[] { "管理员熊", "昵称包含敏感字，无法使用！" }, new[] { "熊大", null } })
        {
            panel.myName.text = c[0];
            Tap.Click(ok);
            Assert.True(c[1] == null || Tip(c[1]));
        }
        // Only the accepted name produced an UpName request; each refused name was stopped before
        // sending.
        Assert.True(Until(() => server.Received.ToArray().Count(r => r.StartsWith("UpName")) == 1));
        Host.Run(20);
        // Twenty frames after that reply my name is still unchanged, so the reply to this request
        // did not rename.
        Assert.Equal("小熊", GameData.myWorldRank.name);
        panel.myName.text = "熊三";
        Tap.Click(ok);
        Assert.True(Until(() => GameData.myWorldRank.name == "熊三"));
        Assert.True(Tip("昵称修改成功"));
        Assert.Equal("熊三", GameData.worldRank[2].name);
        Assert.Equal(new[] { "熊三", "熊三" }, Texts(leyuan.myName, leyuan.listParent.GetComponentsInChildren<rankObj_Script>()[2].rankName));
        Host.RunSeconds(0.5f);
        // Unity's bool check is false once the object is destroyed: the panel closed itself after
        // the successful rename.
        Assert.False(panel);
        Assert.Equal("熊三", state.worldRank.Find(r => r.uid == MyData.myUid).name);
    }

    [Fact]
    public void LevelRankAndMyLevelEntryFillGameDataAndTheLevelPanel()
    {
        // My row in level 1's rank; a time of 75 s is shown below as 1 minute 15 seconds, and bear
        // 2 selects heroSprite[2].
        state.levelRank["1"].Add(new GS.LevelRow { uid = MyData.myUid, name = "小熊", score = 2500, time = 75, kill = 9, collect = 12, bear = 2 });
        HUDControl hud = Lobby();
        GameBean.levelType = 1;
        GameBean.levelBean[0].star = 1;
        GameBean.levelBean[0].starTiaozhan = 0;
        hud.openLevelInfo_New(0);
        levelInfo_Script info = levelInfo_Script.Instance;
        // Waits for the full level rank (three rows) and for my own entry.
        Assert.True(Until(() => GameData.levelRank.Count == 3 && GameData.myLevelRank.count == 2500));
        Host.RunSeconds(0.3f);
        Assert.Equal(new[] { "2", "小熊", "1分15秒", "得分：2050", "60%" }, Texts(info.myRank, info.myName, info.time[0], info.jifen[0], info.jindu[0]));
        Assert.Same(info.heroSprite[2], info.hero.sprite);
        info.openRank();
        levelRank_obj_Script[] rows = info.listParent.GetComponentsInChildren<levelRank_obj_Script>();
        Assert.Equal(new[] { "熊大", "小熊", "熊二" }, rows.Select(r => r.rankName.text));
        Assert.Same(info.rank[0], rows[0].rankNum.sprite);
    }

    // From the lobby, enters level 1 in challenge mode as the lobby does, and wins it with the given time, kills and gems.
    static WinScript Win(int time, int kill, int gems)
    {
        // Waits for the activity data the lobby fetches, then runs 20 more frames before leaving
        // for the level.
        Assert.True(Until(() => ActivityManager.Instance.activity_WZDW != null));
        Host.Run(20);
        GameBean.levelType = 1;
        GameBean.guanID = 0;
        LoadLevel.LoadScene("Level0_0");
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_0", 500));
        Host.Run(5);
        // Slot 1 of each record is written right before openWin, so the win panel scores with
        // these values.
        levelBean b = GameBean.levelBean[0];
        b.tiaozhanTime[1] = time;
        b.kill[1] = kill;
        b.baoshi[1] = gems;
        GameBean.heroDefenLv[0] = 0;
        UnityEngine.Object.FindObjectOfType<GameHUDControl>().openWin();
        return WinScript.Instance;
    }

    [Fact]
    public void ChallengeWinUploadsTheScoreAndShowsRankRewardAndTheNextToBeat()
    {
        Lobby();
        int diamond = GameBean.diamond;
        WinScript win = Win(100, 20, 25);
        // A time of 100, 20 kills and 25 gems score 2500, rank 2 and pass one row; the next row to
        // beat is shown with 3000.
        Assert.True(Until(() => win.paiming.text == "2"));
        Assert.Equal(new[] { "2500", "2500", "1", "熊大", "3000" }, Texts(win.zongdefen2, win.zuigaodefen, win.chaoyuepaiming, win.nicheng, win.jifen));
        Assert.Equal("10", win.jiangli[0].GetComponentInChildren<Text>().text);
        Assert.Equal(1, GameBean.wangzheduanweiRank);
        Host.RunSeconds(0.5f);
        // The reward of 10 shown in jiangli[0] is added to the diamonds within half a second.
        Assert.Equal(diamond + 10, GameBean.diamond);
        Assert.Contains(state.levelRank["1"], r => r.uid == MyData.myUid && r.score == 2500 && r.kill == 20);
    }

    [Fact]
    public void ServerDownGivesMinusOneTheWaitOverlayGivesUpAfterTenSecondsAndTheRetrySendsAgain()
    {
        HUDControl hud = Lobby();
        Assert.True(Until(() => ActivityManager.Instance.activity_WZDW != null));
        server.Stop();
        shezhi_panel_Script shezhi = Settings(hud, 1);
        // The exchange button sends a request and shows the wait overlay at once; with the server
        // stopped, the overlay hides when the failure tip appears.
        Tap.Click(Find(shezhi, "duihuan"));
        GameObject cover = netWaitingScript.Instance.obj;
        Assert.True(cover.activeSelf);
        Assert.True(Until(() => Tip("网络不可用，请联网后再试！")));
        Assert.False(cover.activeSelf);

        WinScript win = Win(100, 20, 25);
        cover = netWaitingScript.Instance.obj;
        int n = 0;
        // About 25 frames with real sleeps (roughly 0.5 s), so the failing score upload has time
        // to go out.
        Until(() => ++n > 25);
        // At 3.5 s the overlay is still waiting and no score is shown; 6.5 s later, 10 s in all,
        // it gives up and the win panel shows the offline text.
        Host.RunSeconds(3.5f);
        Assert.True(cover.activeSelf && netWaitingScript.Instance.dengdai.activeSelf);
        Assert.Equal("", win.bencidefen.text);
        Host.RunSeconds(6.5f);
        Assert.Equal(new[] { "未联网", "未联网" }, Texts(win.bencidefen, win.chaoyuepaiming));
        Assert.True(win.weilianwang[0].activeSelf);
        Host.RunSeconds(1);
        Assert.False(cover.activeSelf);
        // The retry dialog appears once the overlay has given up.
        chongshiScript retry = UnityEngine.Object.FindObjectOfType<chongshiScript>();
        // Gold and diamonds before the retry; the successful resend must leave both unchanged.
        int[] paid = { GameBean.gold, GameBean.diamond };
        server.Start();
        Assert.True(Tap.Click(Find(retry, "queding")));
        Assert.True(Until(() => win.paiming.text == "2"));
        Host.RunSeconds(0.5f);
        Assert.Equal(paid, new[] { GameBean.gold, GameBean.diamond });
    }

    [Fact]
    public void NoNetworkGivesMinusTwoWithoutARequest()
    {
        HUDControl hud = Lobby();
        // Marks the device offline; the feedback request is refused on the client without reaching
        // the server.
        Application.internetReachability = NetworkReachability.NotReachable;
        hud.openFankui(true);
        Assert.True(Until(() => !GameBean.upDataFankui));
        Assert.True(Tip("网络不可用，请联网后再试！"));
        GameBean.severTime = "01/01/2016";
        // With no network the time request is not sent either, so severTime keeps the stale value
        // set just above.
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.GetSeverTime());
        Host.Run(2);
        Assert.Equal("01/01/2016", GameBean.severTime);
        Assert.DoesNotContain(server.Received.ToArray(), r => r.StartsWith("QueryFeedback"));
    }
}
