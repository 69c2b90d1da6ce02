/*
 * Drives the game's UI panels end to end inside loaded Unity scenes, clicking with Tap.Click while
 * Host advances frames and checking static game state in GameBean and GameData. Every test that
 * needs the network runs a local GameServer.Server on a free loopback port, reached through
 * GAME_SERVER_URL. The fixtures run in a fixed order: Server first, so the URL is set before
 * Resident boots the resident object and waits for the server's first answers, and only then Level
 * or Lobby loads a scene. Tests seed server.State or GameBean before or after the scene starts and
 * read both back. Dispose restores the URL, the network reachability and the manager lists that
 * outlive scenes.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Scene setup and teardown come from SceneTest; xUnit builds a new instance for each fact, so
/// server and url belong to one test.
/// </summary>
public class PanelTests : SceneTest
{
    /// <summary>
    /// Null until Server() first runs, then returned by every later call in the same test.
    /// </summary>
    GameServer.Server server;

    /// <summary>
    /// Read when the instance is built, before Server() overwrites the variable, so Dispose can put
    /// back whatever was there, null included.
    /// </summary>
    readonly string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");

    public override void Dispose()
    {
        // Null-conditional because tests that never call Server() leave server null.
        server?.Dispose();
        // Setting null deletes the variable, which matches an unset variable at construction.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        // These managers are reached through static instances, so their lists survive scene
        // unloads; clearing them keeps one test's invitation, feedback or mail from showing in the
        // next, where the mail test waits for exactly two entries.
        InvitationManager.Instance.invitationMsg = null;
        FeedbackMagager.Instance.list_feedbackMsg.Clear();
        EmailManage.Instant.emailList.Clear();
        // Undoes the NotReachable setting used by the offline share and wheel retry tests.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        base.Dispose();
    }

    // The server stand-in on a free port, which the client reaches through GAME_SERVER_URL.
    GameServer.Server Server()
    {
        // Idempotent, so Level, Lobby and tests that seed server.State before the lobby can all
        // call it.
        if (server != null) return server;
        // Port 0 has the OS pick a free port; the listener exists only to read that number.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        server = new GameServer.Server(((IPEndPoint)l.LocalEndpoint).Port);
        // Stopping releases the port so GameServer.Server can bind it.
        l.Stop();
        // Set before the server starts and before any scene boots, so the client finds the server
        // from its first request.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
        server.Start();
        return server;
    }

    // The first scene's resident object, run until the server's first answers (time, switches, activities) are in.
    static void Resident()
    {
        // Sentinels: -1 and this fixed date are overwritten once the server answers, so the wait
        // below cannot pass on values left over from an earlier test.
        GameData.kaiguan_4Gdownload = -1;
        GameBean.severTime = "01/01/2016";
        Scenes.Resident(LoadLevel.SceneName.Ui_HUD);
        // All three must hold within Answered's 1000 frames, including a non-null activity_WZDW.
        Assert.True(Answered(() => GameData.kaiguan_4Gdownload >= 0 && GameBean.severTime != "01/01/2016" && ActivityManager.Instance.activity_WZDW != null));
    }

    // A level scene on a booted game, with the panels this area adds.
    GameHUDControl Level(int guan = 3, int type = 0)
    {
        Server();
        Resident();
        // Seven calls give GameBean.baoxiangBean entries that the level chest tests then set to
        // type 1.
        for (int i = 0; i < 7; i++) GameBean.addBaowuku_baoxiang();
        GameBean.setbaoxiangType(0);
        GameBean.guanID = guan;
        GameBean.levelType = type;
        // Lobby and the fishing test set the same value; the chest test lowers it to 0 after Level
        // returns.
        GameBean.ui_yindao = 999;
        GameHUDControl h = Scenes.Level();
        // Two frames let the level scene start before the caller touches the HUD.
        Host.Run(2);
        return h;
    }

    // The lobby on a booted game; profile sets what the player's save holds before the lobby starts.
    HUDControl Lobby(bool newDay = false, Action profile = null)
    {
        Server();
        Resident();
        // The new-day tests pass true to get the login reward panel at lobby start.
        GameBean.isNewDay = newDay;
        GameBean.ui_yindao = 999;
        // The activity popup test's profile replaces 99 with 0.
        HUDControl.huodongIndex = 99;
        // These statics keep their values across scene loads, so they are cleared here.
        HUDControl.gameBack = HUDControl.upHero = HUDControl.upWuqi = HUDControl.upDiaoyutan = HUDControl.isOpenDiaoyu = false;
        // Runs after the defaults above and before the scene loads, so a profile can override them
        // and seed the save the lobby reads when it starts.
        profile?.Invoke();
        Load("Ui_HUD");
        return HUDControl.Instance;
    }

    // The booted game goes to scene through the loading scene, as LoadLevel takes it there, and the scene holds what the program builds.
    static void Load(string scene)
    {
        FrameworkInit.Instance.isShowCg = 2;
        // Hooked before loadLevel so the hook is in place when the scene changes.
        Scenes.Hook(LoadLevel.SceneName.Ui_HUD);
        LoadLevel.loadLevel(scene);
        // Waiting for Loading first matters because Resident already made Ui_HUD the active scene;
        // checking only the target name could pass before the change starts. Each wait allows 500
        // frames.
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 500));
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == scene, 500));
        Host.Run(2);
    }

    // Frames until an answer from the server (a thread) has been handled.
    static bool Answered(Func<bool> done) { return Host.RunUntil(() => { System.Threading.Thread.Sleep(2); return done(); }, 1000); }

    /// <summary>
    /// GameObject.Find sees only active objects, so a closed panel's button makes this return null,
    /// as the close-button test checks.
    /// </summary>
    static GameObject Btn(string name) { return GameObject.Find(name); }

    // The tab each open shop shows: 0 gold, 1 diamonds.
    static int[] ShopTabs() { return Object.FindObjectsOfType<Shop>().Select(s => Array.FindIndex(s.biaoqian, b => b.activeSelf)).OrderBy(i => i).ToArray(); }

    /// <summary>
    /// Gives Unity's null when no live component exists; tests use Assert.False on the result,
    /// which relies on UnityEngine.Object's bool conversion being false for destroyed objects.
    /// </summary>
    static T Open<T>() where T : Component { return Object.FindObjectOfType<T>(); }

    // The bear dies in a level and the player declines the revive: grab gold opens.
    qiangjinbiScript GrabGold()
    {
        Level();
        // Switches are set on GameData after the level loads, right before the death that reads
        // them.
        GameData.kaiguan_qiangzuanshi = 1;
        GameData.kaiguan_loseTuijian = 0;
        // 10000 damage, also used in the shortage test, ends the player's life; 1.6 s later the
        // revive offer has a close button, and tapping it declines.
        StageManager.Instance.GetPlayer().UnAttack(10000, BattlePlayer.HitType.none);
        Host.RunSeconds(1.6f);
        Tap.Click(Btn("close"));
        Host.Run(1);
        return Open<qiangjinbiScript>();
    }

    /// <summary>
    /// Three taps show x60, 20 gold each; after 1.1 s the paid diamond offer replaces the count
    /// with x2300.
    /// </summary>
    [Fact]
    public void DecliningTheReviveStartsGrabGoldWhoseFastTapsEndInAPaidDiamondOffer()
    {
        qiangjinbiScript q = GrabGold();
        Assert.Equal(1, qiangjinbiScript.type);
        for (int i = 0; i < 3; i++) Tap.Click(Btn("qiangjinbi"));
        Assert.Equal("x60", q.goldNumText.text);
        Host.RunSeconds(1.1f);
        Assert.True(q.goldPrice.activeSelf && q.goldQueding.activeSelf);
        Assert.Equal("x2300", q.goldNumText.text);
        int d = GameBean.diamond;
        Tap.Click(q.goldQueding);
        Host.Run(1);
        // Tapping confirm only starts the purchase: the panel stays and diamonds are unchanged
        // until buyOK.
        Assert.True(q);
        Assert.Equal(d, GameBean.diamond);
        // Called directly, as a completed purchase would be; it closes the panel, pays
        // GameData.diamond[2].num and leads to LoseScript.
        q.buyOK();
        Host.Run(1);
        Assert.False(q);
        Assert.Equal(d + GameData.diamond[2].num, GameBean.diamond);
        Assert.NotNull(Open<LoseScript>());
    }

    /// <summary>
    /// With 60 diamonds the 50-diamond open price is paid at once, leaving 10; the payout then
    /// raises diamonds to 20 and adds 450 gold and 10 yuer.
    /// </summary>
    [Fact]
    public void AChestFoundWithTheBarFullOpensForFiftyDiamondsAndPaysOut()
    {
        GameHUDControl h = Level();
        GameBean.baoxiangBean.ForEach(b => b.type = 1);
        GameBean.diamond = 60;
        // Lowered from the 999 set by Level before the chest appears.
        GameBean.ui_yindao = 0;
        int gold = GameBean.gold, yuer = GameBean.yuer;
        // initBaoxiang is a coroutine, so it is started on the HUD; with these arguments the third
        // chest look shows.
        h.StartCoroutine(h.initBaoxiang(1, 2));
        Host.Run(2);
        huodebaoxiangScript p = Open<huodebaoxiangScript>();
        // pause 1 holds the level while the chest panel is up; it returns to 0 after the open
        // panel is confirmed.
        Assert.Equal(1, h.pause);
        Assert.True(p.baoxiang[2].activeSelf && !p.baoxiang[0].activeSelf);
        Assert.Equal("50", p.openPrice.text);
        Tap.Click(Btn("open"));
        // Paid synchronously on the tap, 60 - 50 = 10, before any frame runs.
        Assert.Equal(10, GameBean.diamond);
        Host.RunSeconds(2.5f);
        Assert.False(p);
        baoxiangOpen_panel_Script o = Open<baoxiangOpen_panel_Script>();
        // Four rows under o.parent for this payout.
        Assert.Equal(4, o.parent.childCount);
        Assert.Equal(new[] { 20, gold + 450, yuer + 10 }, new[] { GameBean.diamond, GameBean.gold, GameBean.yuer });
        Tap.Click(o.queding);
        Host.Run(1);
        Assert.False(o);
        Assert.Equal(0, h.pause);
    }

    /// <summary>
    /// openXinwuqi grants weapon 2 at once and pauses the level; closing unpauses synchronously,
    /// then the fly-in object shows for under 1.4 s before the owned badge and unlock effect
    /// replace it.
    /// </summary>
    [Fact]
    public void ANewWeaponIsOwnedAndFliesIntoItsSlotWhenThePanelCloses()
    {
        GameHUDControl h = Level();
        GameBean.wuqi[2] = 0;
        h.openXinwuqi(2);
        Host.Run(1);
        Assert.Equal(1, GameBean.wuqi[2]);
        Assert.Equal(1, h.pause);
        Tap.Click(Btn("close"));
        Assert.Equal(0, h.pause);
        Assert.True(h.xinwuqi[2].activeSelf);
        Host.RunSeconds(1.4f);
        Assert.False(h.xinwuqi[2].activeSelf);
        Assert.True(h.wuqiYiyongyou[2].activeSelf && h.jiesuotexiao[2].activeSelf);
    }

    /// <summary>
    /// enemyText counts calls: three setEnemy calls show "3", while getEnemyCount returns 25, so
    /// the total weights each call by its kind; setGold(1) shows "1" and counts 3.
    /// </summary>
    [Fact]
    public void StoryCountersAddUpKillsAndGoldByKind()
    {
        Level();
        juqingScript j = juqingScript.Instance;
        j.setEnemy(0);
        j.setEnemy(0);
        j.setEnemy(2);
        j.setGold(1);
        Assert.Equal("3", j.enemyText.text);
        Assert.Equal("1", j.goldText.text);
        Assert.Equal(25, j.getEnemyCount());
        Assert.Equal(3, j.getGoldCount());
    }

    [Fact]
    public void LevelStatisticsShowTheRunsKillsAndScores()
    {
        // Level type 1; five kills of kind 1 and one count of kind 0 feed the statistics panel
        // opened from the win screen.
        GameHUDControl h = Level(3, 1);
        for (int i = 0; i < 5; i++) h.setKillEnemy(1);
        h.setCount(0, 1);
        levelBean bean = GameBean.levelBean[3];
        h.openWin();
        // Three seconds for the win panel and its data button to appear.
        Host.RunSeconds(3);
        Tap.Click(Btn("data"));
        Host.Run(1);
        date_panel_Script p = Open<date_panel_Script>();
        Assert.Equal(new[] { "00:01", "5", "1" }, p.time.Select(t => t.text));
        Assert.Equal(new[] { "得分：1000", "得分：250", "得分：20" }, p.defen.Select(t => t.text));
        // The bar is kills over the level's requirement for kind 1; the percent text truncates 500
        // over the requirement, so a requirement of 8 gives 62.5, shown as 62%.
        Assert.Equal(5f / GameData.level[3].renwuXuqiu[1], p.jindutiao[0].fillAmount, 3);
        Assert.Equal((int)(500f / GameData.level[3].renwuXuqiu[1]) + "%", p.jindu[0].text);
    }

    /// <summary>
    /// The card's reward isn't fixed by the test, so the first check accepts a gold rise, a diamond
    /// rise or any text with "+".
    /// </summary>
    [Fact]
    public void FlipCardPaysTheRolledCardAndBuyingAllPaysTheRestThenShowsTheWin()
    {
        GameHUDControl h = Level();
        GameData.openHUD("Prefabs/UI/GameHUD/choujiangPanel", h.parent, 0);
        Host.Run(1);
        int gold = GameBean.gold, diamond = GameBean.diamond;
        Tap.Click(Btn("card2"));
        Host.Run(1);
        Assert.True(GameBean.gold > gold || GameBean.diamond > diamond || Object.FindObjectsOfType<Text>().Any(t => t.text.Contains("+")));
        Host.RunSeconds(3.5f);
        Tap.Click(Btn("buyAll"));
        Host.RunSeconds(1.1f);
        // buyAll shows five reward texts, then after 1.1 s the card panel is gone and the win
        // panel is up.
        Assert.Equal(5, Object.FindObjectsOfType<Text>().Count(t => t.text.Contains("</color>+")));
        Assert.False(Open<choujiangScript>());
        Assert.NotNull(Open<WinScript>());
    }

    [Fact]
    public void ShareAfterAWinShowsTheRunTakesAScreenshotAndSharesToMoments()
    {
        // Level 4 is shown as "5" on the share panel, and init's two arguments fill the rank and
        // count texts.
        GameHUDControl h = Level(4);
        GameData.myWorldRank.name = "熊大";
        GameObject obj = GameData.openHUD("Prefabs/UI/Public/fenxiangPanel", h.parent, 0);
        obj.GetComponent<fenxiangScript>().init(3, 4500);
        fenxiangScript f = obj.GetComponent<fenxiangScript>();
        Assert.Equal(new[] { "熊大", "5", "4500", "3" }, new[] { f.myName.text, f.levelID.text, f.count.text, f.rank.text });
        Host.Run(2);
        // The screenshot is written to downPath within two frames of opening the panel.
        Assert.True(System.IO.File.Exists(FrameworkInit.downPath + "/WXGame.png"));
        Host.RunSeconds(1.6f);
        // After 1.6 s the second share button has moved to y 40.
        Assert.Equal(40, f.fenxiangButton[1].anchoredPosition.y, 3);
        Tap.Click(f.fenxiangButton[1].gameObject);
    }

    [Fact]
    public void ShareAfterAChallengeWinWithNoNetworkShowsTheOfflineMarks()
    {
        // A challenge level whose network is marked unreachable before the win, so every
        // weilianwang entry on the share panel must show.
        EnterLevel(3, 1);
        Application.internetReachability = NetworkReachability.NotReachable;
        Open<GameHUDControl>().openWin();
        Host.RunSeconds(2);
        Tap.Click(Btn("fenxiang"));
        Host.Run(2);
        Assert.All(Open<fenxiangScript>().weilianwang, w => Assert.True(w.activeSelf));
    }

    [Fact]
    public void TheBearRecommendedAfterALossIsForSaleAndClosesInTheLevel()
    {
        // Hero 5 owned and hero 6 neither owned nor tried: the loss panel offers rmb29, not rmb15
        // or the trial.
        GameHUDControl h = Level();
        GameData.kaiguan_loseTuijian = 1;
        GameBean.hero[5] = 1;
        GameBean.hero[6] = 0;
        GameBean.heroShiyongNum[6] = 0;
        h.openLose();
        juesetuijian_panel_Script j = Open<juesetuijian_panel_Script>();
        Assert.True(j.rmb29.activeSelf && !j.rmb15.activeSelf && !j.shiyongtuijian.activeSelf);
        Tap.Click(j.rmb29);
        // The tap starts a purchase only; hero 6 stays unowned.
        Assert.Equal(0, GameBean.hero[6]);
        Tap.Click(Btn("close"));
        // The recommend panel is gone within 20 frames of close.
        Host.Run(20);
        Assert.False(j);
    }

    /// <summary>
    /// With qiandaoNum 1, day 0 shows its claimed marker and day 1 is the one claimable; tapping
    /// day 2 does nothing.
    /// </summary>
    [Fact]
    public void OnANewDayTheLoginRewardOpensAndTodaysClaimPaysAndCloses()
    {
        Lobby(true, () =>
        {
            GameBean.qiandaoNum = 1;
            GameBean.hero[5] = 0;
            GameBean.heroShiyongNum[5] = 0;
        });
        denglujiangli_panel_Script p = Open<denglujiangli_panel_Script>();
        Transform days = p.huodongObj.transform;
        Assert.True(days.GetChild(0).GetChild(1).gameObject.activeSelf);
        Assert.True(days.GetChild(1).GetChild(3).gameObject.activeSelf);
        Assert.Equal("x1", days.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Same(p.denglujiangliIconSprite2[13], days.GetChild(1).GetChild(0).GetComponent<Image>().sprite);
        Tap.Click(days.GetChild(2).gameObject);
        Assert.Equal(0, GameBean.jinriqiandao);
        Tap.Click(days.GetChild(1).gameObject);
        Host.RunSeconds(0.4f);
        // Claiming day 1 sets today's claim, advances qiandaoNum from 1 to 2 and grants one trial
        // of hero 5; the type 8 task counts it.
        Assert.Equal(new[] { 1, 2, 1 }, new[] { GameBean.jinriqiandao, GameBean.qiandaoNum, GameBean.heroShiyongNum[5] });
        Assert.Equal(1, GameBean.renwuBean[GameData.renwu.FindIndex(r => r.type == 8)].jindu);
        Assert.False(p);
    }

    /// <summary>
    /// With huodongIndex 0 the popups open in sequence, each close bringing the next; taking part
    /// opens the activity centre and leaves huodongIndex at 2.
    /// </summary>
    [Fact]
    public void ActivityPopupsFollowOneAnotherAndTakingPartOpensTheCentreAtThatActivity()
    {
        Lobby(false, () => HUDControl.huodongIndex = 0);
        huodong1_panel_Script p = Open<huodong1_panel_Script>();
        Assert.Equal("huodong1_panel(Clone)", p.name);
        Assert.Equal(ActivityManager.Instance.list_activityTime[0].time, p.GetComponentInChildren<Text>().text);
        Tap.Click(Btn("close"));
        Host.RunSeconds(0.4f);
        Assert.False(p);
        p = Open<huodong1_panel_Script>();
        Assert.Equal("huodong2_panel(Clone)", p.name);
        Tap.Click(Btn("canyu"));
        // The centre is ready once the yaoqing button exists and the server has sent a
        // six-character invite code.
        Assert.True(Answered(() => Btn("yaoqing") && Open<huodong_panel_Script>().myYaoqingma.text.Length == 6));
        Assert.Equal(2, HUDControl.huodongIndex);
        Tap.Click(Open<huodong_panel_Script>().transform.Find("bg/close").gameObject);
        Host.RunSeconds(0.4f);
        Assert.Equal("huodong3_panel(Clone)", Open<huodong1_panel_Script>().name);
    }

    /// <summary>
    /// The seeded share count of 5 makes the rebate claimable once its details arrive; a tap before
    /// they arrive pays nothing.
    /// </summary>
    [Fact]
    public void ActivityCentreTabsFetchTheirDetailsPayTheShareRebateAndCopyTheInviteCode()
    {
        HUDControl h = Lobby(false, () => { GameBean.fenxianghaoyouNum = 5; GameBean.fenxianghaoyouLingqu = 0; });
        h.openHuodong(true);
        Host.Run(2);
        huodong_panel_Script p = Open<huodong_panel_Script>();
        // Tabs from index 2 on carry these three titles in this order.
        Assert.Equal(new[] { "分享返利", "邀请好友", "王者段位" }, p.biaoqianObj.Skip(2).Select(b => b.GetComponentInChildren<Text>().text));
        Assert.True(p.huodongObj[0].activeSelf);
        Tap.Click(p.biaoqianObj[2]);
        Tap.Click(p.fenxiangfanliObj[0].transform.GetChild(3).gameObject);
        Assert.Equal(0, GameBean.fenxianghaoyouLingqu);
        Assert.True(Answered(() => ActivityManager.Instance.activity_FXFL != null));
        Host.Run(1);
        Assert.Equal("x2000", p.fenxiangfanliObj[0].transform.GetChild(1).GetComponentInChildren<Text>().text);
        int d = GameBean.diamond, g = GameBean.gold;
        Tap.Click(p.fenxiangfanliObj[0].transform.GetChild(3).gameObject);
        Host.RunSeconds(0.3f);
        // The claim pays 20 diamonds and 2000 gold and marks the rebate taken.
        Assert.Equal(new[] { d + 20, g + 2000, 1 }, new[] { GameBean.diamond, GameBean.gold, GameBean.fenxianghaoyouLingqu });
        Tap.Click(p.biaoqianObj[3]);
        Assert.True(Answered(() => p.myYaoqingma.text.Length == 6));
        Tap.Click(Btn("fuzhi"));
        // Copying writes the code to both UniClipboard and the system copy buffer.
        Assert.Equal(p.myYaoqingma.text, UniClipboard.GetText());
        Assert.Equal(p.myYaoqingma.text, GUIUtility.systemCopyBuffer);
        p.yaoqingma.text = p.myYaoqingma.text;
        // Submitting the player's own code sends no UpdateInvition request.
        Tap.Click(Btn("tijiao"));
        Assert.DoesNotContain(server.Received, r => r.StartsWith("UpdateInvition"));
        // Registering the code under another player in server state makes it valid; the accepted
        // code then shows in yaoqingma1 and the submit button hides.
        server.State.invitations["bot1"] = new GameServer.Invitation { myKEY = "BEAR01" };
        p.yaoqingma.text = "BEAR01";
        Tap.Click(Btn("tijiao"));
        Assert.True(Answered(() => p.yaoqingma1.gameObject.activeSelf));
        Assert.Equal("BEAR01", p.yaoqingma1.text);
        Assert.False(p.tijiaoButton.activeSelf);
    }

    /// <summary>
    /// Server feedback is keyed by the player's uid, and each item joins question and answer with a
    /// newline.
    /// </summary>
    [Fact]
    public void FeedbackListsTheAnswersSendsANewQuestionAndHoldsOffTheNext()
    {
        HUDControl h = Lobby();
        server.State.feedback[MyData.myUid] = new System.Collections.Generic.List<GameServer.Feedback> { new GameServer.Feedback { question = "怎么钓鱼", answer = "去钓鱼滩", questionTime = "2017-01-01" } };
        h.openFankui(true);
        Assert.True(Answered(() => Open<fankui_panel_Script>() && Open<fankuiItem_Script>()));
        fankui_panel_Script p = Open<fankui_panel_Script>();
        Assert.Equal("怎么钓鱼\n去钓鱼滩", Open<fankuiItem_Script>().GetComponent<Text>().text);
        p.info.text = "宝箱打不开";
        Tap.Click(Btn("tijiao"));
        // The new question makes two entries; the second row is numbered "2.".
        Assert.True(Answered(() => FeedbackMagager.Instance.list_feedbackMsg.Count == 2));
        Host.Run(1);
        Assert.Equal("2.", p.listParent.GetChild(1).GetChild(1).GetComponent<Text>().text);
        // A second submit right away sends no second CreationFeedback request and shows the
        // repeat-submit warning instead.
        Tap.Click(Btn("tijiao"));
        Assert.Single(server.Received, r => r.StartsWith("CreationFeedback"));
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.text == "请勿频繁提交");
    }

    [Fact]
    public void NoticeAndGemInlayOnlyClose()
    {
        HUDControl h = Lobby();
        h.openGonggao(true);
        GameData.openHUD("Prefabs/UI/GameHUD/baoshixiangqianPanel", h.parent, 0);
        Host.Run(1);
        Tap.Click(Open<gonggao_panel_Script>().transform.Find("bg/close").gameObject);
        Tap.Click(Open<baoshixiangqianScript>().transform.Find("bg/close").gameObject);
        // 0.4 s covers both panels' close animations.
        Host.RunSeconds(0.4f);
        Assert.False(Open<gonggao_panel_Script>());
        Assert.False(Open<baoshixiangqianScript>());
    }

    [Fact]
    public void ItemSourcesListTheWaysAndTheGiftPackRowOpensTheItemPack()
    {
        HUDControl h = Lobby();
        GameObject obj = GameData.openHUD("Prefabs/UI/Lobby/huoqutujing_panel", h.parent1, 0);
        // init(0) lists four rows, ordered here by row name; exactly one shows its child 1 marker.
        obj.GetComponent<huoqutujing_panel_Script>().init(0);
        Host.Run(1);
        huoqutujingItemScript[] rows = Object.FindObjectsOfType<huoqutujingItemScript>();
        Assert.Equal(new[] { "道具礼包", "闯关", "宝物库", "兑换" }, rows.OrderBy(r => r.name).Select(r => r.info.text));
        Assert.Equal(1, rows.Count(r => r.transform.GetChild(1).gameObject.activeSelf));
        // Row "1" opens nothing; row "0" opens the item pack at its third pack.
        Tap.Click(rows.First(r => r.name == "1").gameObject);
        Assert.Null(Open<LibaoScript>());
        Tap.Click(rows.First(r => r.name == "0").gameObject);
        Assert.True(Open<LibaoScript>().libao[2].activeSelf);
    }

    [Fact]
    public void AchievementsListClaimableFirstPayAClaimMoveOnAndGoToTheTreasureHouse()
    {
        // Achievements 8 to 11 get progress 5, and a star on level 2 makes the treasure house
        // reachable.
        HUDControl h = Lobby(false, () =>
        {
            for (int i = 8; i < 12; i++) GameBean.chengjiuBean[i].jindu = 5;
            GameBean.levelBean[2].star = 1;
        });
        h.openChengjiu(true);
        Host.Run(2);
        chengjiu_panel_Script p = Open<chengjiu_panel_Script>();
        // Twelve rows, with claimable row 8 first and its claim button shown instead of its go
        // button.
        Assert.Equal(12, p.chengjiuListParent.childCount);
        chengjiu_obj_Script row = p.chengjiuListParent.GetChild(0).GetComponent<chengjiu_obj_Script>();
        Assert.Equal("8", row.name);
        Assert.True(row.lingquButton.activeSelf && !row.qianwangButton.activeSelf);
        int gold = GameBean.gold;
        Tap.Click(row.lingquButton);
        Host.RunSeconds(0.1f);
        Assert.Equal(gold + 1000, GameBean.gold);
        Assert.Equal(1, GameBean.chengjiuBean[8].lingqu);
        // After the claim pays 1000 gold the same row object is reused for achievement 9, showing
        // its progress 5/20.
        Assert.Equal("9", row.name);
        Assert.Equal("5/20", row.jindu.text);
        Tap.Click(row.btnDetail.gameObject);
        Host.RunSeconds(0.6f);
        // The detail tap expands the row to 235 high and shows its item content.
        Assert.Equal(235, row.GetComponent<RectTransform>().sizeDelta.y);
        Assert.True(row.itemContent.gameObject.activeSelf);
        // The go button closes achievements, sets isOpenChengjiu to 1 and opens the treasure
        // house; closing that brings achievements back.
        Tap.Click(row.qianwangButton);
        Host.RunSeconds(1f);
        Assert.False(p);
        Assert.Equal(1, HUDControl.isOpenChengjiu);
        Tap.Click(Open<baoxiang_panel_Script>().transform.Find("bg/close").gameObject);
        Host.RunSeconds(0.6f);
        Assert.NotNull(Open<chengjiu_panel_Script>());
    }

    [Fact]
    public void DailyTaskClaimAddsActivityAndTheActivityChestsPayOnlyWhenReached()
    {
        HUDControl h = Lobby(false, () => GameBean.renwuBean[0].jindu = 1);
        // Activity is set after the lobby loads, so the panel opens at 15 with task 0 claimable.
        GameBean.huoyuedu = 15;
        h.openRenwu(true);
        Host.Run(2);
        renwu_panel_Script p = Open<renwu_panel_Script>();
        renwu_obj_Script row = p.renwuListParent.GetChild(0).GetComponent<renwu_obj_Script>();
        Assert.Equal("0", row.name);
        Tap.Click(row.lingquButton);
        Host.Run(1);
        // Claiming task 0 adds 10 activity, 15 to 25, and moves its row to the end of the list.
        Assert.Equal(25, GameBean.huoyuedu);
        Assert.Equal(1, GameBean.renwuBean[0].lingqu);
        Assert.Equal("0", p.renwuListParent.GetChild(GameData.renwu.Count - 1).name);
        Host.RunSeconds(2.4f);
        // The bar settles at 0.25 for 25 activity after 2.4 s, with no effect object left.
        Assert.Equal(0.25f, p.huoyuetiao.fillAmount, 3);
        Assert.False(p.texiao);
        int gold = GameBean.gold;
        // Chest 1 is beyond 25 activity and pays nothing; chest 0 is tapped twice but pays its 500
        // gold once.
        Tap.Click(p.libao[1].gameObject);
        Assert.Equal(0, GameBean.huoyuelingqu[1]);
        Tap.Click(p.libao[0].gameObject);
        Tap.Click(p.libao[0].gameObject);
        Host.Run(1);
        Assert.Equal(gold + 500, GameBean.gold);
        Assert.Equal(1, GameBean.huoyuelingqu[0]);
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.text == "已领取");
        // Task 7's go button closes the panel and opens the shop on the gold tab.
        Tap.Click(p.renwuListParent.Cast<Transform>().First(r => r.name == "7").GetComponent<renwu_obj_Script>().qianwangButton);
        Host.RunSeconds(0.4f);
        Assert.False(p);
        Assert.Equal(new[] { 0 }, ShopTabs());
    }

    [Fact]
    public void MailFromTheServerPaysItsAttachmentOnOpeningAndIsDeletedOneOrAll()
    {
        Server();
        // Added before the lobby loads, so the first mail fetch returns it with the server's other
        // mail, two entries in all.
        server.State.welcomeMails.Add(new GameServer.Mail { account = "公告", content = "维护", addresser = "系统", sendtime = 1483257600000 });
        HUDControl h = Lobby();
        Assert.True(Answered(() => EmailManage.Instant.emailList.Count == 2));
        Assert.True(h.shezhiHongdian.activeSelf);
        Tap.Click(h.shezhi);
        Host.Run(1);
        shezhi_panel_Script s = Open<shezhi_panel_Script>();
        mail_obj_Script row = s.listParent.GetChild(0).GetComponent<mail_obj_Script>();
        Assert.True(row.hongdian.activeSelf);
        Assert.Equal("欢迎", row.mailName.text);
        int d = GameBean.diamond, g = GameBean.gold;
        Tap.Click(row.gameObject);
        mailInfo_Script info = Open<mailInfo_Script>();
        Assert.Equal("50", info.fujianNum[0].text);
        // Opening the first mail shows a 50 attachment; the payout lands after the server marks
        // adjunctType 1, adding 50 diamonds and 1000 gold and clearing the row's red dot.
        Assert.True(Answered(() => EmailManage.Instant.emailList[0].adjunctType == 1));
        Host.RunSeconds(0.5f);
        Assert.Equal(new[] { d + 50, g + 1000 }, new[] { GameBean.diamond, GameBean.gold });
        Assert.True(info.fujianObj[0].transform.GetChild(1).gameObject.activeSelf);
        Assert.False(s.listParent.GetChild(0).GetComponent<mail_obj_Script>().hongdian.activeSelf);
        Tap.Click(info.transform.Find("bg/close").gameObject);
        Host.RunSeconds(0.4f);
        Tap.Click(s.listParent.GetChild(1).gameObject);
        info = Open<mailInfo_Script>();
        // sendtime is in epoch milliseconds and is shown as a date in the mail fields.
        Assert.Equal(new[] { "公告", "维护", "系统", "2017-01-01" }, new[] { info.biaoti.text, info.info.text, info.fajianren.text, info.time.text });
        Tap.Click(info.shanchuButton);
        Assert.True(Answered(() => EmailManage.Instant.emailList.Count == 1));
        Host.RunSeconds(0.4f);
        Assert.False(info);
        Assert.Equal(1, s.listParent.childCount);
        // The delete-all control asks for confirmation; after queding the list is empty, the
        // empty-mail object shows and the server holds no mail for the player.
        Tap.Click(s.youjianObj.transform.GetChild(2).gameObject);
        Host.Run(1);
        Tap.Click(Btn("queding"));
        Assert.True(Answered(() => EmailManage.Instant.emailList.Count == 0));
        Host.RunSeconds(0.4f);
        Assert.False(Open<shanchuMail_panel_Script>());
        Assert.True(s.zanwuyoujian.activeSelf);
        Assert.Empty(server.State.mails[MyData.myUid]);
    }

    [Fact]
    public void WheelDrawSpinsToTheServersPrizeAndPaysItWithTicketsOrTheFreeSpin()
    {
        HUDControl h = Lobby();
        // The server's prize list decides where the wheel stops: prize id 1 lands at 320 degrees
        // and pays 10 diamonds.
        server.State.prizes = new System.Collections.Generic.List<GameServer.Prize> { new GameServer.Prize { id = 1 } };
        GameBean.choujiangjuan = 10;
        int d = GameBean.diamond;
        jubaopen_panel_Script w = Wheel(h);
        Assert.Equal("x8", w.num.text);
        Tap.Click(Btn("choujiang"));
        Assert.True(Answered(() => w.ZhuanPanEffAnimator.GetBool("Start")));
        // The spin takes 8 of the 10 tickets.
        Assert.Equal(2, GameBean.choujiangjuan);
        Host.RunSeconds(3.6f);
        Assert.Equal(d + 10, GameBean.diamond);
        Assert.Equal(320, w.zhuanpan1.localEulerAngles.z, 1);
        // The prize is recorded in jubaopenBean, announced in the notice text and counted by the
        // type 5 task.
        Assert.Equal(10, GameBean.jubaopenBean.Last().num);
        Assert.Contains("x10", Object.FindObjectOfType<NoticePlat>().GetComponentInChildren<NoticeItem>().info.text);
        Assert.Equal(1, GameBean.renwuBean[GameData.renwu.FindIndex(r => r.type == 5)].jindu);
        // Prize id 2 stops the wheel at 280 degrees; the 8 added tickets again leave 2.
        server.State.prizes[0].id = 2;
        GameBean.choujiangjuan += 8;
        Tap.Click(Btn("choujiang"));
        Assert.True(Answered(() => GameBean.choujiangjuan == 2));
        Host.RunSeconds(3.6f);
        Assert.Equal(280, w.zhuanpan1.localEulerAngles.z, 1);
        // With only 2 tickets a further spin opens the item pack at its third pack.
        Tap.Click(Btn("choujiang"));
        Assert.True(Open<LibaoScript>().libao[2].activeSelf);
    }

    // The lobby's wheel button: the wheel panel, and the wheel bear walked in.
    static jubaopen_panel_Script Wheel(HUDControl h)
    {
        // One second lets the wheel panel open.
        Tap.Click(h.jubaopen);
        Host.RunSeconds(1);
        return Open<jubaopen_panel_Script>();
    }

    /// <summary>
    /// With no network the draw only shows a warning; with the server stopped it shows the waiting
    /// indicator, then the retry dialog, keeping all 8 tickets.
    /// </summary>
    [Fact]
    public void AnUnansweredDrawOpensTheRetryDialogWhichSendsItAgainOnceTheNetIsBack()
    {
        HUDControl h = Lobby();
        jubaopen_panel_Script w = Wheel(h);
        GameBean.choujiangjuan = 8;
        Application.internetReachability = NetworkReachability.NotReachable;
        Tap.Click(Btn("choujiang"));
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.text == "网络不可用，请联网后再试！");
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        server.Stop();
        Tap.Click(Btn("choujiang"));
        netWaitingScript n = Open<netWaitingScript>();
        Assert.True(n.obj.activeSelf);
        Assert.True(Host.RunUntil(() => Open<chongshiScript>(), 1000));
        Assert.False(n.obj.activeSelf);
        Assert.Equal(8, GameBean.choujiangjuan);
        // Retrying while offline keeps the dialog; once the net and server are back the retry
        // spins and spends the 8 tickets.
        Application.internetReachability = NetworkReachability.NotReachable;
        Tap.Click(Btn("queding"));
        Host.RunSeconds(0.4f);
        Assert.NotNull(Open<chongshiScript>());
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        server.Start();
        Tap.Click(Btn("queding"));
        Assert.True(Answered(() => w.ZhuanPanEffAnimator.GetBool("Start")));
        Assert.Equal(0, GameBean.choujiangjuan);
        Host.RunSeconds(0.4f);
        Assert.False(Open<chongshiScript>());
    }

    [Fact]
    public void MarqueeShowsTheWheelsLatestWinnersScrollsByAndAsksAgainOnlyAfterTwoMinutes()
    {
        HUDControl h = Lobby();
        // Each record is "name|prize id"; the marquee renders both entries joined by ten spaces.
        server.State.awardRecords.AddRange(new[] { "熊大|1", "熊二|7" });
        h.setStage(2);
        h.openPaomadeng();
        Assert.True(Answered(() => Open<paomadengScript>()));
        paomadengScript m = Open<paomadengScript>();
        Assert.Equal("<color=#c47ddb>熊大</color>获得<color=#00ff00>钻石</color>10          <color=#c47ddb>熊二</color>获得<color=#00ff00>再来一次</color>", m.info.text);
        Host.Run(10);
        // The text scrolls 20 units over 10 frames.
        float x = m.info.rectTransform.anchoredPosition.x;
        Host.Run(10);
        Assert.Equal(x - 20, m.info.rectTransform.anchoredPosition.x);
        // The marquee closes within 600 frames, and reopening it soon after sends no second
        // AwardMsg request.
        Assert.True(Host.RunUntil(() => !m, 600));
        h.openPaomadeng();
        Assert.Single(server.Received, r => r.StartsWith("AwardMsg"));
    }

    [Fact]
    public void TreasureHouseUnlocksAChestOpensItForDiamondsAndPaysOutAFewKinds()
    {
        // Chest 0 is set unlocked with id 1 before the lobby loads; the level 2 star makes the
        // treasure house reachable.
        HUDControl h = Lobby(false, () =>
        {
            GameBean.levelBean[2].star = 1;
            GameBean.baoxiangLv = 0;
            for (int i = 0; i < 7; i++) GameBean.addBaowuku_baoxiang();
            GameBean.baoxiangBean[0].type = 1;
            GameBean.baoxiangBean[0].baoxiangID = 1;
        });
        Vector3 cam = CameraMotion._instance.transform.localPosition;
        Tap.Click(baoxiangScript.Instance.gameObject);
        // Tapping the chest turns off the camera Animator for the move to the chest view, and
        // closing restores both position and Animator.
        Assert.False(CameraMotion._instance.GetComponent<Animator>().enabled);
        Host.RunSeconds(1f);
        baoxiang_panel_Script p = Open<baoxiang_panel_Script>();
        Assert.Equal("3000", p.upPriceText.text);
        Assert.True(p.baoxiang[1].activeSelf && p.baoxiangInfoOpen.activeSelf);
        Tap.Click(p.baoxiangInfoOpen);
        Host.Run(1);
        // The opened info shows the unlock countdown as a TimeSpan, between 10790 and 10801
        // seconds.
        Assert.InRange(System.TimeSpan.Parse(p.baoxiangInfoTime.text).TotalSeconds, 10790, 10801);
        Assert.Equal("30", p.openPrice.text);
        GameBean.diamond = 40;
        int items = GameBean.gold + GameBean.yuer + GameBean.choujiangjuan + GameBean.power + GameBean.powerMax + GameBean.itemNum[2] + GameBean.itemNum[3];
        Tap.Click(p.baoxiangInfoLijiOpen);
        // Opening at once costs 30 of the 40 diamonds; the payout has two or three kinds and
        // raises diamonds or the sum of the other counters.
        Assert.Equal(10, GameBean.diamond);
        Host.RunSeconds(2.5f);
        baoxiangOpen_panel_Script o = Open<baoxiangOpen_panel_Script>();
        Assert.InRange(o.parent.childCount, 2, 3);
        Assert.True(GameBean.diamond > 10 || GameBean.gold + GameBean.yuer + GameBean.choujiangjuan + GameBean.power + GameBean.powerMax + GameBean.itemNum[2] + GameBean.itemNum[3] > items);
        // The open counts for the type 3 task, empties chest 0 and hides the info panel.
        Assert.Equal(1, GameBean.renwuBean[GameData.renwu.FindIndex(r => r.type == 3)].jindu);
        Assert.Equal(0, GameBean.baoxiangBean[0].type);
        Assert.False(p.baoxiangInfo.activeSelf);
        Tap.Click(o.queding);
        Tap.Click(p.transform.Find("bg/close").gameObject);
        Host.RunSeconds(1f);
        Assert.False(p);
        Assert.Equal(cam, CameraMotion._instance.transform.localPosition);
        Assert.True(CameraMotion._instance.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void ForgeShowsTheNextLevelsGainsAndUpgradesForGold()
    {
        // Forge level 0 with 2500 gold: the 2000 upgrade is affordable, so the red dot shows.
        HUDControl h = Lobby(false, () =>
        {
            GameBean.levelBean[0].star = 1;
            GameBean.duanzaoLv = 0;
            GameBean.gold = 2500;
        });
        duanzaoScript.Instance.click();
        Host.RunSeconds(1f);
        duanzao_panel_Script p = Open<duanzao_panel_Script>();
        Assert.Equal("等级1", p.lv.text);
        Assert.Equal("攻击力 10<color=#07ff18>+5</color>", p.infoText[0].text);
        Assert.Equal("2000", p.upPriceText.text);
        Assert.True(p.upHongdian.activeSelf);
        Tap.Click(p.upButton);
        // The price is taken synchronously, 2500 - 2000 = 500.
        Assert.Equal(500, GameBean.gold);
        Host.RunSeconds(4.1f);
        Assert.False(p);
        Assert.Equal(1, GameBean.duanzaoLv);
        // After 4.1 s the panel is gone, the forge is level 1, the lobby shows its level 1 model,
        // and the type 9 achievement reads 2.
        Assert.True(h.duanzaoLv[1].activeSelf && !h.duanzaoLv[0].activeSelf);
        Assert.Equal(2, GameBean.chengjiuBean[GameData.chengjiu.FindIndex(c => c.type == 9)].jindu);
    }

    [Fact]
    public void BaitThrownOnAnOpenSpotCastsTheRodAndPicksTheFishesPace()
    {
        // The fishing scene is loaded directly after booting, with 3 yuer and the fishing spot at
        // level 0.
        Server();
        Resident();
        GameBean.ui_yindao = 999;
        GameBean.diaoyutanLv = 0;
        GameBean.yuer = 3;
        Load("DiaoyuHUD");
        DiaoyuHUDControl h = DiaoyuHUDControl.Instance;
        toufangyuer_panel_Script p = Open<toufangyuer_panel_Script>();
        Assert.Equal("3", p.yuerNum.text);
        Assert.True(p.button[1].GetChild(0).gameObject.activeSelf && !p.button[0].GetChild(0).gameObject.activeSelf);
        Tap.Click(p.button[1].gameObject);
        // Spot 1 is locked at this level and only warns.
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.text == "请先升级钓鱼滩");
        GameBean.yuer = 0;
        // With no yuer spot 0 opens the item pack at its third pack instead of casting.
        Tap.Click(p.button[0].gameObject);
        LibaoScript libao = h.parent.GetComponentInChildren<LibaoScript>();
        Assert.True(libao.libao[2].activeSelf);
        Tap.Click(libao.transform.Find("bg/close").gameObject);
        Host.RunSeconds(0.4f);
        Assert.False(libao);
        GameBean.yuer = 3;
        // With 3 yuer the cast spends one, puts the rod in shuaiGan and picks fish 0.
        Tap.Click(p.button[0].gameObject);
        Assert.Equal(2, GameBean.yuer);
        Assert.Equal(DiaoYuGan.YuGanState.shuaiGan, DiaoYuGan.Instance.state);
        Assert.Equal(0, h.zhongyuID);
        // The speed is one of five values, and the fish's hp, 2 to 6, matches the number of active
        // hp icons.
        Assert.Contains(h.spd, new[] { 2, 4, 8, 10, 16 });
        Assert.InRange(h.yuHpMax, 2, 6);
        Assert.Equal(h.yuHpMax, h.yuHpObj.Count(o => o.activeSelf));
        Host.RunSeconds(0.4f);
        Assert.False(p);
    }

    [Fact]
    public void OnTheSeventhDayTheFirstSixShowClaimedAndDaySevenPaysAndStartsOver()
    {
        // With qiandaoNum 6 all six earlier days show claimed and day seven is claimable; claiming
        // pays 50 diamonds and resets qiandaoNum to 0.
        Lobby(true, () => GameBean.qiandaoNum = 6);
        Transform days = Open<denglujiangli_panel_Script>().huodongObj.transform;
        Assert.All(Enumerable.Range(0, 6), i => Assert.True(days.GetChild(i).GetChild(1).gameObject.activeSelf));
        Assert.True(days.GetChild(6).GetChild(1).gameObject.activeSelf);
        int d = GameBean.diamond;
        Tap.Click(days.GetChild(6).gameObject);
        Assert.True(days.GetChild(6).GetChild(0).gameObject.activeSelf);
        Host.RunSeconds(0.4f);
        Assert.Equal(d + 50, GameBean.diamond);
        Assert.Equal(0, GameBean.qiandaoNum);
    }

    [Fact]
    public void SigningInFromTheActivityCentreCountsForTheDailyTaskAndHotBadgesFollowTheActivityIds()
    {
        // Only activity 3 is kept on the server before the lobby loads, so only the tab for that
        // activity shows its hot badge.
        Server().State.activities.RemoveAll(a => a.id != 3);
        HUDControl h = Lobby(false, () => GameBean.qiandaoNum = 0);
        h.openHuodong(true);
        Host.Run(2);
        huodong_panel_Script p = Open<huodong_panel_Script>();
        Assert.True(p.biaoqianObj[4].activeSelf && p.biaoqianObj[4].transform.GetChild(2).gameObject.activeSelf);
        Assert.False(p.biaoqianObj[2].transform.GetChild(2).gameObject.activeSelf);
        int gold = GameBean.gold;
        // Signing in here pays 500 gold, advances qiandaoNum to 1 and counts for the type 8 task,
        // the same as the login reward panel.
        Tap.Click(p.huodongObj[0].transform.GetChild(0).gameObject);
        Host.Run(1);
        Assert.Equal(gold + 500, GameBean.gold);
        Assert.Equal(1, GameBean.qiandaoNum);
        Assert.Equal(1, GameBean.renwuBean[GameData.renwu.FindIndex(r => r.type == 8)].jindu);
    }

    [Fact]
    public void LobbyPricesShortOfMoneyOpenTheShopAtTheMissingCurrencyAndChangeNothing()
    {
        // Gold and diamonds are both 0, chest 0 is unlocking three hours ahead, and the forge
        // starts at level 2.
        Lobby(false, () =>
        {
            GameBean.levelBean[0].star = GameBean.levelBean[2].star = 1;
            GameBean.baoxiangLv = 0;
            GameBean.duanzaoLv = 2;
            for (int i = 0; i < 7; i++) GameBean.addBaowuku_baoxiang();
            GameBean.baoxiangBean[0].type = GameBean.baoxiangBean[0].isOpen = 1;
            GameBean.baoxiangBean[0].time = DateTime.Now.AddHours(3).ToString();
            GameBean.gold = GameBean.diamond = 0;
        });
        baoxiangScript.Instance.click();
        Host.RunSeconds(1f);
        baoxiang_panel_Script p = Open<baoxiang_panel_Script>();
        // The instant open lacks diamonds and the upgrade lacks gold, so two shops open on tabs 1
        // and 0 and neither chest nor chest level changes.
        Tap.Click(p.baoxiangInfoLijiOpen);
        Tap.Click(p.upButton);
        Assert.Equal(new[] { 0, 1 }, ShopTabs());
        Assert.Equal(new[] { 1, 0 }, new[] { GameBean.baoxiangBean[0].type, GameBean.baoxiangLv });
        Tap.Click(p.transform.Find("bg/close").gameObject);
        Host.RunSeconds(1f);
        // The shops stay open after the chest panel closes; the forge upgrade adds a third shop on
        // the gold tab and leaves the forge at level 2.
        duanzaoScript.Instance.click();
        Host.RunSeconds(1f);
        Tap.Click(Open<duanzao_panel_Script>().upButton);
        Assert.Equal(new[] { 0, 1, 1 }, ShopTabs());
        Assert.Equal(2, GameBean.duanzaoLv);
    }

    [Fact]
    public void LevelPricesShortOfDiamondsOpenTheShopAndKeepTheOfferOpen()
    {
        // Ten diamonds are short for both the revive and the level chest; each opens a shop on the
        // diamond tab while its offer stays open.
        GameHUDControl h = Level();
        GameBean.diamond = 10;
        StageManager.Instance.GetPlayer().UnAttack(10000, BattlePlayer.HitType.none);
        Host.RunSeconds(1.6f);
        Tap.Click(Btn("fuhuo"));
        GameBean.baoxiangBean.ForEach(b => b.type = 1);
        h.StartCoroutine(h.initBaoxiang(1, 0));
        Host.Run(2);
        Tap.Click(Btn("open"));
        Host.RunSeconds(0.5f);
        Assert.Equal(new[] { 1, 1 }, ShopTabs());
        Assert.NotNull(Open<fuhuoScript>());
        Assert.NotNull(Open<huodebaoxiangScript>());
        // Neither the revive count nor the diamonds change.
        Assert.Equal(new[] { 10, 0 }, new[] { GameBean.diamond, h.fuhuoNum });
        // Every shop closes through its own close button.
        foreach (Shop shop in Object.FindObjectsOfType<Shop>()) Tap.Click(shop.transform.Find("bg/close").gameObject);
        Host.RunSeconds(0.4f);
        Assert.Empty(Object.FindObjectsOfType<Shop>());
    }

    [Fact]
    public void GrabGoldClosesWhenItsTimeIsUpAndTheLosePanelFollows()
    {
        // After 5.5 s the grab ends and its close button shows; closing leads to the lose panel.
        qiangjinbiScript q = GrabGold();
        Host.RunSeconds(5.5f);
        Assert.True(q.goldClose.activeSelf);
        Tap.Click(q.goldClose);
        Host.Run(1);
        Assert.False(q);
        Assert.NotNull(Open<LoseScript>());
    }

    [Fact]
    public void TheLobbysShopSwitchesTabsBuysGoldForDiamondsAndCloses()
    {
        HUDControl h = Lobby();
        // The lobby button comes first, then the shop button opens the shop on the gold tab;
        // openPower switches to tab 2.
        Tap.Click(Btn("lobby"));
        Tap.Click(Btn("shangcheng"));
        Shop shop = Open<Shop>();
        Assert.Equal(new[] { 0 }, ShopTabs());
        Tap.Click(Btn("openPower"));
        Assert.Equal(new[] { 2 }, ShopTabs());
        Tap.Click(Btn("openGold"));
        GameBean.diamond = 100;
        int gold = GameBean.gold;
        Tap.Click(shop.item[0].gameObject);
        Host.RunSeconds(1);
        // Buying item 0 takes GameData.gold[0].price diamonds from 100 and adds its num of gold.
        Assert.Equal(new[] { 100 - GameData.gold[0].price, gold + GameData.gold[0].num }, new[] { GameBean.diamond, GameBean.gold });
        Tap.Click(shop.transform.Find("bg/close").gameObject);
        Host.RunSeconds(0.4f);
        Assert.False(shop);
    }

    [Fact]
    public void TasksAchievementsFeedbackAndSettingsCloseWithTheirCloseButtons()
    {
        HUDControl h = Lobby();
        // Mail must be in before settings open, since settings lists the mail.
        Assert.True(Answered(() => GameBean.upDataMail));
        foreach (GameObject b in new[] { h.renwu, h.chengjiu, h.fankui, h.shezhi })
        {
            // Each button opens a panel with a close button; after closing, Btn("close") finds
            // nothing because GameObject.Find skips inactive and destroyed objects.
            Tap.Click(b);
            Assert.True(Answered(() => Btn("close")));
            Tap.Click(Btn("close"));
            Host.RunSeconds(0.4f);
            Assert.Null(Btn("close"));
        }
        Tap.Click(h.shezhi);
        Host.Run(1);
        shezhi_panel_Script s = Open<shezhi_panel_Script>();
        Assert.True(s.top[0].activeSelf && s.youjianObj.activeSelf);
        // Settings open on the mail tab; the third top tab switches to the settings page and hides
        // the mail.
        Tap.Click(s.top[2].transform.parent.gameObject);
        Assert.True(s.shezhiObj.activeSelf && !s.youjianObj.activeSelf);
    }
}
