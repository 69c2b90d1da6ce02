using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServerTests : SceneTest
{
    readonly GameServer.Server server;
    readonly string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");

    public ServerTests()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        server = new GameServer.Server(((IPEndPoint)l.LocalEndpoint).Port);
        l.Stop();
        server.Start();
        server.State.switches = "1" + server.State.switches.Substring(1);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
        chongshiScript.type = -1;
        GameBean.upDataMail = GameBean.upDataMyRank = GameBean.upDataRank = GameBean.upDataFankui = false;
    }

    public override void Dispose()
    {
        server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        base.Dispose();
    }

    // Frames run at real-time pace until the reply has come back over real HTTP, at most 5 s.
    static bool Until(Func<bool> done)
    {
        return Host.RunUntil(() => done() || Sleep(), 250);
    }

    static bool Sleep()
    {
        System.Threading.Thread.Sleep(20);
        return false;
    }

    FrameworkInit Boot()
    {
        Scenes.Hook(LoadLevel.SceneName.Ui_HUD);
        FrameworkInit fi = Scenes.Resident(LoadLevel.SceneName.Ui_HUD);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
        return fi;
    }

    [Fact]
    public void ServerTimeOfANewDayResetsTheDailyCountersAndRegeneratesPowerSinceExit()
    {
        GameBean.severTime = "01/01/2016";
        GameBean.gameNum = GameBean.tiaozhanNum = 5;
        GameBean.huoyuedu = 40;
        GameBean.power = 0;
        GameBean.isNewDay = false;
        SaveData.save();
        PlayerPrefs.SetString("ExitTime", DateTime.Now.AddSeconds(-3 * GameBean.tilihuifuTimeMax - 100).ToString());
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
        server.State.switches = "1,1,3,0,0,0,0,1,0,0,0,1,0,0,0,0,0,1";
        Boot();
        Assert.True(Until(() => GameData.kaiguan_XianShiNum == 3));
        Assert.Equal(1, GameData.kaiguan_pay_LT);
        Assert.Equal(1, GameData.kaiguan_4Gdownload);
        Assert.Equal("联通", SdkControl.sdkCName);
    }

    [Fact]
    public void ActivityTimesKeepTheRunningOnesAndTheRankActivityFetchesItsDetails()
    {
        server.State.activities.Add(new GameServer.Activity { id = 4, name = "已结束", start = 1483257600000, end = 1485935999000 });
        Boot();
        Assert.True(Until(() => ActivityManager.Instance.activity_WZDW != null));
        Assert.Equal(new[] { 1, 2, 3 }, ActivityManager.Instance.list_activityTime.Select(a => a.id));
        Assert.Equal("王者段位", ActivityManager.Instance.list_activityTime[2].name);
        Assert.Equal(10, ActivityManager.Instance.activity_WZDW.num[1][1]);
        Assert.True(DateTime.Parse(GameBean.xianshilibaoTime) > DateTime.Now);
    }

    [Fact]
    public void SaveSyncUploadsTheProfileAndTakesANewerOneFromTheServer()
    {
        string uid = MyData.myUid;
        server.State.newerProfiles[uid] = System.Text.Json.Nodes.JsonNode.Parse("{\"gold\":4321,\"diamond\":12}");
        GameBean.gold = 1;
        Boot();
        Assert.True(Until(() => GameBean.gold == 4321));
        Assert.Equal(12, GameBean.diamond);
        Assert.Contains("\"gold\":4321", PlayerPrefs.GetString("GameBean"));
        server.State.newerProfiles.Clear();
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.GetRawData());
        Assert.True(Until(() => server.State.profiles[uid]["user"] != null));
        Assert.Equal(4321, (int)server.State.profiles[uid]["user"]["gold"]);
    }

    [Fact]
    public void FileAndVersionListsDownloadTheNewFilesUnderDownPath()
    {
        GameData.oldVer = "0.00.001";
        server.State.fileVer = "0.00.002";
        server.State.fileList = new System.Text.Json.Nodes.JsonArray(System.Text.Json.Nodes.JsonNode.Parse("{\"id\":1,\"name\":\"tipsTxt.txt\",\"ver\":\"0.00.002\"}"));
        server.State.gameVer = "1.0.1";
        server.State.verList = new System.Text.Json.Nodes.JsonArray(System.Text.Json.Nodes.JsonNode.Parse("{\"id\":2,\"name\":\"game.bin\",\"ver\":\"1.0.1\"}"));
        server.State.files.Add(new GameServer.HotFile { id = 1, name = "tipsTxt.txt", text = "id\ttype\tinfo\n" });
        server.State.files.Add(new GameServer.HotFile { id = 2, name = "game.bin", text = "new game" });
        Boot();
        Assert.True(Until(() => PlayerPrefs.GetString(MyHttp.GAME_FILEOLDVER) == "0.00.002" && PlayerPrefs.GetString(MyHttp.GAME_VER) == "1.0.1"));
        Assert.Equal("0.00.002", GameData.oldVer);
        Assert.Equal("id\ttype\tinfo\n", File.ReadAllText(FrameworkInit.downPath + "tipsTxt.txt"));
        Assert.Equal("new game", File.ReadAllText(FrameworkInit.downPath + "game.bin"));
    }

    [Fact]
    public void MyWorldRankReachesGameDataTheHonourStoneAndTheRankAchievement()
    {
        server.State.worldRank.Add(new GameServer.WorldRow { uid = MyData.myUid, name = "小熊", score = 15000, level = 6 });
        Boot();
        Scenes.NetLobby();
        Assert.True(Until(() => GameBean.upDataMyRank));
        Assert.Equal(2, GameData.myWorldRank.rank);
        Assert.Equal("小熊", GameData.myWorldRank.name);
        HonorStoneRank hs = HonorStoneRank.Instance;
        Assert.Same(hs.NumSprites[3], hs.ScoreNumbers[0].sprite);
        Assert.False(hs.weiShangBang.activeSelf);
        int top10 = GameData.chengjiu.FindIndex(c => c.type == 3 && c.xuqiu == 10), top1 = GameData.chengjiu.FindIndex(c => c.type == 3 && c.xuqiu == 1);
        Assert.Equal(10, GameBean.chengjiuBean[top10].jindu);
        Assert.Equal(3, GameBean.chengjiuBean[top1].jindu);
    }

    static bool Tip(string text)
    {
        return UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.text == text);
    }

    static GameObject Find(Component root, string name)
    {
        return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    [Fact]
    public void MailListOpenClaimDeleteOpenAllAndDeleteAllGoThroughEmailManage()
    {
        server.State.welcomeMails.Add(new GameServer.Mail { account = "公告", content = "没有附件" });
        server.State.welcomeMails.Add(new GameServer.Mail { account = "补偿", content = "补偿", adjunct = "8:0:2" });
        Boot();
        HUDControl hud = Scenes.NetLobby();
        Assert.True(Until(() => EmailManage.Instant.emailList.Count == 3));
        Assert.True(hud.shezhiHongdian.activeSelf);
        shezhi_panel_Script shezhi = Scenes.Shezhi();
        Host.Run(1);
        Assert.True(shezhi.youjianHongdian.activeSelf);
        Assert.Equal(3, shezhi.listParent.childCount);

        int gold = GameBean.gold, diamond = GameBean.diamond;
        Assert.True(Tap.Click(shezhi.listParent.GetChild(0).gameObject));
        mailInfo_Script info = mailInfo_Script.Instance;
        Assert.True(Until(() => EmailManage.Instant.emailList[0].adjunctType == 1));
        Host.RunSeconds(0.5f);
        Assert.Equal(gold + 1000, GameBean.gold);
        Assert.Equal(diamond + 50, GameBean.diamond);
        Assert.Equal("欢迎", info.biaoti.text);
        Assert.True(info.fujianObj[0].transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Tap.Click(info.shanchuButton));
        Assert.True(Until(() => EmailManage.Instant.emailList.Count == 2));
        Assert.True(Tip("删除成功"));
        Host.RunSeconds(0.5f);
        Assert.False(info);

        int juan = GameBean.choujiangjuan;
        Assert.True(Tap.Click(Find(shezhi, "yijianlingqu")));
        Assert.True(Until(() => EmailManage.Instant.emailList.All(m => m.adjunctType == 1)));
        Host.RunSeconds(0.5f);
        Assert.Equal(juan + 2, GameBean.choujiangjuan);
        Assert.True(Tip("领取成功"));
        Assert.False(shezhi.youjianHongdian.activeSelf);
        Assert.False(hud.shezhiHongdian.activeSelf);

        Assert.True(Tap.Click(Find(shezhi, "yijianshanchu")));
        Host.Run(1);
        Assert.True(Tap.Click(Find(shanchuMail_panel_Script.Instance, "queding")));
        Assert.True(Until(() => EmailManage.Instant.emailList.Count == 0));
        Assert.True(shezhi.zanwuyoujian.activeSelf);
        Assert.Empty(server.State.mails[MyData.myUid]);
    }

    [Fact]
    public void CdkRedeemsOnceThenIsRefused()
    {
        Boot();
        Scenes.NetLobby();
        shezhi_panel_Script shezhi = Scenes.Shezhi();
        Host.Run(1);
        int gold = GameBean.gold, diamond = GameBean.diamond;
        shezhi.duihuanma.text = "BEAR2017";
        shezhi.setTop(1);
        Assert.True(Tap.Click(Find(shezhi, "queding")));
        Assert.True(Until(() => Tip("兑换成功")));
        Host.RunSeconds(0.5f);
        Assert.Equal(diamond + 100, GameBean.diamond);
        Assert.Equal(gold + 5000, GameBean.gold);
        Assert.True(Tap.Click(Find(shezhi, "queding")));
        Assert.True(Until(() => Tip("兑换码无效或已使用")));
        Host.RunSeconds(0.5f);
        Assert.Equal(gold + 5000, GameBean.gold);
    }

    leyuan_panel_Script WorldRank()
    {
        server.State.worldRank.Add(new GameServer.WorldRow { uid = MyData.myUid, name = "小熊", score = 15000, level = 6, bears = "1~0~1~0~0~0~1" });
        Boot();
        GameBean.levelBean[0].starTiaozhan = 1;
        GameBean.ui_yindaoLeyuan = 1;
        Scenes.NetLobby();
        Assert.True(Until(() => GameBean.upDataMyRank));
        leyuanScript.Instance.click();
        Assert.True(Until(() => leyuan_panel_Script.Instance != null));
        Host.RunSeconds(1);
        return leyuan_panel_Script.Instance;
    }

    [Fact]
    public void WorldRankFillsGameDataAndTheRankPanel()
    {
        leyuan_panel_Script panel = WorldRank();
        Assert.Equal(new[] { "熊大", "熊二", "小熊", "光头强" }, GameData.worldRank.Select(r => r.name));
        Assert.True(GameBean.upDataRank);
        Assert.Equal("3", panel.myRank.text);
        Assert.Equal("15000", panel.myCount.text);
        Assert.Equal(4, panel.listParent.childCount);
        rankObj_Script first = panel.listParent.GetChild(0).GetComponent<rankObj_Script>(), last = panel.listParent.GetChild(3).GetComponent<rankObj_Script>();
        Assert.Same(panel.rank[0], first.rankNum.sprite);
        Assert.Equal("4", last.rankNum1.text);
        rankObj_Script mine = panel.listParent.GetChild(2).GetComponent<rankObj_Script>();
        Assert.Equal(new[] { panel.touxiang[6], panel.touxiang[2] }, mine.touxiang.Take(2).Select(i => i.sprite));
        Assert.False(mine.touxiang[2].gameObject.activeSelf);
    }

    [Fact]
    public void RenameRefusesEmptySameAndSensitiveNamesThenRenamesEverywhere()
    {
        leyuan_panel_Script leyuan = WorldRank();
        Assert.True(Tap.Click(Find(leyuan, "setName")));
        Host.Run(2);
        setName_Script panel = setName_Script.Instance;
        Assert.Equal("小熊", panel.myName.text);
        GameObject ok = Find(panel, "queding");
        foreach (var c in new[] { ("", "请输入昵称"), ("小熊", "昵称相同"), ("管理员熊", "昵称包含敏感字，无法使用！") })
        {
            panel.myName.text = c.Item1;
            Tap.Click(ok);
            Assert.True(Tip(c.Item2));
        }
        panel.myName.text = "熊大";
        Tap.Click(ok);
        Assert.True(Until(() => server.Received.Count(r => r.StartsWith("UpName")) == 1));
        Host.Run(20);
        Assert.Equal("小熊", GameData.myWorldRank.name);
        panel.myName.text = "熊三";
        Tap.Click(ok);
        Assert.True(Until(() => GameData.myWorldRank.name == "熊三"));
        Assert.True(Tip("昵称修改成功"));
        Assert.Equal("熊三", GameData.worldRank[2].name);
        Assert.Equal("熊三", leyuan.myName.text);
        Assert.Equal("熊三", leyuan.listParent.GetChild(2).GetComponent<rankObj_Script>().rankName.text);
        Host.RunSeconds(0.5f);
        Assert.False(panel);
        Assert.Equal("熊三", server.State.worldRank.Find(r => r.uid == MyData.myUid).name);
    }

    [Fact]
    public void LevelRankAndMyLevelEntryFillGameDataAndTheLevelPanel()
    {
        server.State.worldRank.Add(new GameServer.WorldRow { uid = MyData.myUid, name = "小熊", score = 15000 });
        server.State.levelRank["1"].Add(new GameServer.LevelRow { uid = MyData.myUid, name = "小熊", score = 2500, time = 75, kill = 9, collect = 12, bear = 2 });
        Boot();
        HUDControl hud = Scenes.NetLobby();
        Assert.True(Until(() => GameBean.upDataMyRank));
        GameBean.levelType = 1;
        GameBean.guanID = 0;
        // HUDControl.openLevelInfo_New(0) in challenge mode: the level panel and its two requests
        levelInfo_Script info = GameData.openHUD("Prefabs/UI/Map/levelInfo_panel", hud.parent, 0).GetComponent<levelInfo_Script>();
        hud.StartCoroutine(info.init());
        MyHttp.Instance.GetQurGkTop_new(0);
        MyHttp.Instance.GetOneselfGkMsg_new(0);
        Assert.True(Until(() => GameData.levelRank.Count == 3 && GameData.myLevelRank.count == 2500));
        Host.Run(1);
        Assert.Equal("2", info.myRank.text);
        Assert.Equal("小熊", info.myName.text);
        Assert.Equal("1分15秒", info.time[0].text);
        Assert.Equal("得分：2050", info.jifen[0].text);
        Assert.Equal("60%", info.jindu[0].text);
        Assert.Same(info.heroSprite[2], info.hero.sprite);
        info.openRank();
        Assert.Equal(3, info.listParent.childCount);
        levelRank_obj_Script top = info.listParent.GetChild(0).GetComponent<levelRank_obj_Script>();
        Assert.Equal("熊大", top.rankName.text);
        Assert.Same(info.rank[0], top.rankNum.sprite);
    }

    [Fact]
    public void ChallengeWinUploadsTheScoreAndShowsRankRewardAndTheNextToBeat()
    {
        Boot();
        Assert.True(Until(() => ActivityManager.Instance.activity_WZDW != null));
        GameBean.levelType = 1;
        GameBean.guanID = 0;
        GameBean.heroDefenLv[0] = 0;
        GameBean.wangzheduanweiRank = -1;
        levelBean bean = GameBean.levelBean[0];
        bean.tiaozhanTime[1] = 100;
        bean.kill[1] = 20;
        bean.baoshi[1] = 25;
        int diamond = GameBean.diamond;
        WinScript win = GameData.openHUD(Scenes.WinPanel(), null, 0).GetComponent<WinScript>();
        Assert.True(Until(() => win.paiming.text == "2"));
        Assert.Equal("2500", win.zongdefen2.text);
        Assert.Equal("2500", win.zuigaodefen.text);
        Assert.Equal(new[] { "1", "熊大", "3000" }, new[] { win.chaoyuepaiming.text, win.nicheng.text, win.jifen.text });
        Assert.True(win.jiangli[0].activeSelf);
        Assert.Equal("10", win.jiangli[0].transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(1, GameBean.wangzheduanweiRank);
        Host.RunSeconds(0.5f);
        Assert.Equal(diamond + 10, GameBean.diamond);
        Assert.Contains(server.State.levelRank["1"], r => r.uid == MyData.myUid && r.score == 2500 && r.kill == 20);
    }

    [Fact]
    public void LotteryDrawSpinsTheWheelPaysThePrizeAndListsIt()
    {
        server.State.prizes = new System.Collections.Generic.List<GameServer.Prize> { new GameServer.Prize { id = 6 } };
        Boot();
        Scenes.NetLobby();
        jubaopen_panel_Script wheel = Scenes.Jubaopen();
        Host.Run(1);
        GameBean.choujiangjuan = 10;
        int diamond = GameBean.diamond, notices = NoticePlat.Instance.transform.childCount;
        Assert.True(Tap.Click(Find(wheel, "choujiang")));
        Assert.True(wheel.boo1);
        Assert.True(Until(() => GameBean.choujiangjuan == 2));
        Host.RunSeconds(3.6f);
        Assert.Equal(diamond + 50, GameBean.diamond);
        Assert.False(wheel.boo1);
        Assert.Equal(notices + 1, NoticePlat.Instance.transform.childCount);
        Assert.Equal(1, GameBean.jubaopenBean[GameBean.jubaopenBean.Count - 1].type);
        Assert.EndsWith("|6", server.State.awardRecords.Last());
    }

    [Fact]
    public void MarqueeOnTheLotteryScreenShowsTheLatestPrizes()
    {
        server.State.awardRecords.AddRange(new[] { "熊大|0", "熊二|4" });
        Boot();
        HUDControl hud = Scenes.NetLobby();
        Host.Run(1);
        hud.setStage(2);
        hud.openPaomadeng();
        Assert.True(Until(() => UnityEngine.Object.FindObjectOfType<paomadengScript>() != null));
        Assert.Equal("<color=#c47ddb>熊大</color>获得<color=#00ff00>金币</color>1000          <color=#c47ddb>熊二</color>获得<color=#00ff00>谢谢参与</color>",
            UnityEngine.Object.FindObjectOfType<paomadengScript>().info.text);
        hud.openPaomadeng();
        Host.Run(20);
        Assert.Equal(1, server.Received.Count(r => r.StartsWith("AwardMsg")));
    }

    [Fact]
    public void FeedbackListOpensThePanelAndASubmissionIsAddedThenThrottled()
    {
        server.State.feedback[MyData.myUid] = new System.Collections.Generic.List<GameServer.Feedback> { new GameServer.Feedback { question = "闪退", answer = "已修复", questionTime = "2017-01-01 10:00:00" } };
        GameBean.fankuiTime = string.Empty;
        Boot();
        HUDControl hud = Scenes.NetLobby();
        hud.openFankui(true);
        Assert.True(Until(() => fankui_panel_Script.Instance != null));
        fankui_panel_Script panel = fankui_panel_Script.Instance;
        Host.Run(1);
        Assert.Equal("闪退\n已修复", panel.listParent.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("2017-01-01 10:00:00", panel.listParent.GetChild(0).GetChild(0).GetComponent<Text>().text);
        GameObject send = Find(panel, "tijiao");
        Tap.Click(send);
        Assert.True(Tip("请输入信息"));
        panel.info.text = "能加个关卡吗";
        Tap.Click(send);
        Assert.True(Until(() => Tip("提交成功")));
        Host.Run(2);
        Assert.Equal(2, panel.listParent.childCount);
        Assert.Equal("能加个关卡吗\n", panel.listParent.GetChild(1).GetComponent<Text>().text);
        Assert.Equal("2.", panel.listParent.GetChild(1).GetChild(1).GetComponent<Text>().text);
        Tap.Click(send);
        Assert.True(Tip("请勿频繁提交"));
        Assert.Equal(2, server.State.feedback[MyData.myUid].Count);
    }

    [Fact]
    public void NoticesComeAtStartWithTildesAsLineBreaks()
    {
        server.State.notices = new System.Collections.Generic.List<string> { "停服维护~今晚10点", "新活动" };
        Boot();
        Assert.True(Until(() => GameData.noitce.Count == 2));
        Assert.Equal("停服维护\n今晚10点", GameData.noitce[0]);
    }

    [Fact]
    public void InvitationShowsMyCodeRefusesABadCodeAndBindsAGoodOne()
    {
        server.State.invitations["friend"] = new GameServer.Invitation { myKEY = "ABC234" };
        InvitationManager.Instance.invitationMsg = null;
        GameBean.yaoqingmaTijiao = 0;
        Boot();
        // huodong_panel_Script: tab 3 asks for the invitation, tijiao sends the code typed
        MyHttp.Instance.GetQueryInvition_new();
        Assert.True(Until(() => InvitationManager.Instance.invitationMsg != null));
        Assert.Equal(6, InvitationManager.Instance.invitationMsg.myKEY.Length);
        Assert.Equal("", InvitationManager.Instance.invitationMsg.invitationKEY);
        MyHttp.Instance.GetUpdateInvition_new("ZZZZZZ");
        Assert.True(Until(() => Tip("无效的邀请码")));
        MyHttp.Instance.GetUpdateInvition_new("ABC234");
        Assert.True(Until(() => GameBean.yaoqingmaTijiao == 1));
        Assert.Equal("ABC234", InvitationManager.Instance.invitationMsg.invitationKEY);
        Assert.True(Tip("提交成功"));
        Assert.Equal(1, server.State.invitations["friend"].invitationNum);
    }

    [Fact]
    public void ServerDownGivesMinusOneAndTheWaitOverlayGivesUpAfterTenSeconds()
    {
        Boot();
        Assert.True(Until(() => ActivityManager.Instance.activity_WZDW != null));
        Host.Run(20);
        GameBean.levelType = 1;
        GameBean.guanID = 0;
        GameObject cover = netWaitingScript.Instance.obj;
        server.Stop();
        WinScript win = GameData.openHUD(Scenes.WinPanel(), null, 0).GetComponent<WinScript>();
        Host.Run(2);
        Assert.True(cover.activeSelf);
        int n = 0;
        Until(() => ++n > 25);
        Host.RunSeconds(3.5f);
        Assert.True(cover.activeSelf);
        Assert.True(netWaitingScript.Instance.dengdai.activeSelf);
        Assert.Equal("", win.bencidefen.text);
        Host.RunSeconds(6.5f);
        Assert.Equal("未联网", win.bencidefen.text);
        Assert.Equal("未联网", win.chaoyuepaiming.text);
        Assert.True(win.weilianwang[0].activeSelf);
        Host.RunSeconds(1);
        Assert.False(cover.activeSelf);

        Scenes.NetLobby();
        shezhi_panel_Script shezhi = Scenes.Shezhi();
        Host.Run(1);
        shezhi.setTop(1);
        Tap.Click(Find(shezhi, "queding"));
        Assert.True(cover.activeSelf);
        Assert.True(Until(() => Tip("网络不可用，请联网后再试！")));
        Assert.False(cover.activeSelf);
    }

    [Fact]
    public void NoNetworkGivesMinusTwoWithoutARequest()
    {
        Boot();
        HUDControl hud = Scenes.NetLobby();
        Assert.True(Until(() => GameBean.upDataMyRank));
        int sent = server.Received.Count;
        Application.internetReachability = NetworkReachability.NotReachable;
        hud.openFankui(true);
        Assert.True(GameBean.upDataFankui);
        Assert.True(Until(() => !GameBean.upDataFankui));
        Assert.True(Tip("网络不可用，请联网后再试！"));
        GameBean.severTime = "01/01/2016";
        MyHttp.Instance.StartCoroutine(MyHttp.Instance.GetSeverTime());
        Host.Run(2);
        Assert.Equal("01/01/2016", GameBean.severTime);
        Assert.Equal(sent, server.Received.Count);
    }
}
