/*
 * Scene tests for the lobby, its level map, panels and tutorial, each tapping UI objects and
 * stepping frames through Host. The constructor resets the static state of the listed game types
 * from a second, never-run load of the game assembly, so each test starts from declared values
 * even though statics survive between tests. Tests that need the network start a local
 * GameServer.Server with Server, which also points GAME_SERVER_URL at it, and wait on replies with
 * Net. Dispose stops the server and clears the variable.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : SceneTest
{
    /// <summary>
    /// Holds the last server started by Server, so that Dispose can stop it.
    /// </summary>
    GameServer.Server server;

    // A second copy of the game, never run: it holds the static fields' first values.
    static readonly Assembly first = new AssemblyLoadContext("first").LoadFromAssemblyPath(typeof(GameBean).Assembly.Location);

    /// <summary>
    /// Runs before each test, because xUnit builds a new instance for every test.
    /// </summary>
    public LobbyTests()
    {
        foreach (Type t in new[] { typeof(GameBean), typeof(GameData), typeof(HUDControl), typeof(CGControl), typeof(chongshiScript), typeof(ButtonContol), typeof(CameraMotion), typeof(WinScript) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Constants and readonly fields get null and are skipped. Reading a static from
                // the second copy runs that copy's static initializers, so the value read is the
                // declared one.
                object v = f.IsLiteral || f.IsInitOnly ? null : first.GetType(t.FullName).GetField(f.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
                // Strings and primitives are copied. Primitive and string arrays are cloned, so a
                // test's writes never reach the second copy. Other non-Unity game types with a
                // parameterless constructor get a fresh instance. Any field that fits none of
                // these, such as one typed from another assembly, keeps its current value.
                if (v is string || (v != null && v.GetType().IsPrimitive)) f.SetValue(null, v);
                else if (v is Array a && (a.GetType().GetElementType().IsPrimitive || a is string[])) f.SetValue(null, a.Clone());
                else if (v != null && f.FieldType.Assembly == t.Assembly && !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && f.FieldType.GetConstructor(Type.EmptyTypes) != null) f.SetValue(null, Activator.CreateInstance(f.FieldType));
            }
        // EmailManage is not among the types reset above, so its list is cleared here.
        EmailManage.Instant.emailList.Clear();
        // Until a test calls Server, the game's server address is loopback port 1.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1/");
    }

    public override void Dispose()
    {
        server?.Dispose();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        base.Dispose();
    }

    // The server stand-in on a free port, as the game's setting points at it.
    GameServer.Server Server(int port = 0)
    {
        // Port 0 lets the OS pick a free port: the listener is bound, its port read, and then
        // stopped so the server can take it. Passing a port starts a server at an address already
        // used, as the retry test does.
        if (port == 0)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
        }
        server = new GameServer.Server(port);
        server.Start();
        // Only the field's server is disposed at the end, so a test that starts a second server
        // must dispose the first one itself.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
        return server;
    }

    // Frames until the server's reply has done its work (at most 10 s of real time): each frame also gives the reply a few real milliseconds.
    static bool Net(Func<bool> done)
    {
        // Sleeping after each frame gives the reply real time to arrive; the last check is
        // returned for the caller to assert.
        for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(5)) Host.Frame();
        return done();
    }

    // Taps the tutorial bubble through all its lines: a tap while a line types shows it whole, the next goes on.
    static void Talk()
    {
        // The canvas object is taken only once; once destroyed it compares false, which ends the
        // loop before eight taps.
        GameObject d = DialogManager2D.Instance.GetComponentInChildren<DialogCanvas>().gameObject;
        for (int i = 0; i < 8 && d; i++)
        {
            Tap.Click(d);
            Host.Run(1);
        }
        Assert.False(d);
    }

    static void Tab(shezhi_panel_Script sz, int i)
    {
        // Taps the parent of top[i], not top[i] itself.
        Tap.Click(sz.top[i].transform.parent.gameObject);
    }

    static bool Toast(string text)
    {
        return UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.text == text);
    }

    [Fact]
    public void LobbyBootSetsUpTheTownAndAsksTheServer()
    {
        GameServer.Server s = Server();
        // Set before boot: the new-day flag, 3000 gold and 8 tickets. Once both mail and the
        // player's rank have arrived, the town shows 7 chests, a total power of 750,
        // denglujiangli_panel and the red dots below, and the server has seen a OneselfWorldTop
        // request.
        GameBean.isNewDay = true;
        GameBean.gold = 3000;
        GameBean.choujiangjuan = 8;
        HUDControl hud = Boot();
        Assert.True(Net(() => GameBean.upDataMail && GameBean.upDataMyRank));
        Assert.Equal(7, GameBean.baoxiangBean.Count);
        Assert.True(hud.shengjishiLv[0].activeSelf);
        Assert.False(hud.shengjishiLv[1].activeSelf);
        Assert.Equal("完成剧情第1关解锁", hud.wuqijiesuo.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("750", hud.zongnengli.GetComponentInChildren<Text>().text);
        Assert.NotNull(hud.parent.Find("denglujiangli_panel(Clone)"));
        Assert.True(hud.shezhiHongdian.activeSelf);
        Assert.True(hud.jianzhuHongdian[1].activeSelf && hud.jubaopenHongdian.activeSelf);
        Assert.False(hud.jianzhuHongdian[2].activeSelf || hud.zongnengliHongdian.activeSelf);
        Assert.Contains(s.Received, r => r.StartsWith("OneselfWorldTop"));
    }

    [Fact]
    public void NoReplyKeepsTheWaitOverlayUpThenTheRetryPanelSendsTheRequestAgain()
    {
        // A server is started only to learn a free port and is then disposed, so the boot gets no
        // reply; the port is used again below.
        int port = Server().Port;
        server.Dispose();
        Boot();
        Assert.False(HonorStoneRank.Instance.weiShangBang.activeSelf);
        GameBean.levelBean[0].starTiaozhan = 1;
        netWaitingScript wait = netWaitingScript.Instance;
        // The rank building shows the wait overlay at once and dengdai after 5 s. By 12 s the
        // overlay is gone and the retry panel is up.
        Tap.Click(leyuanScript.Instance.gameObject);
        Assert.True(wait.obj.activeSelf);
        Host.RunSeconds(5);
        Assert.True(wait.dengdai.activeSelf);
        Host.RunSeconds(7);
        Assert.False(wait.obj.activeSelf);
        chongshiScript retry = wait.GetComponentInChildren<chongshiScript>();
        Assert.NotNull(retry);
        // A server on the same port answers the request resent by queding; the rank panel opens,
        // and the retry panel and the overlay close.
        Server(port);
        Tap.Click(retry.GetComponentsInChildren<Button>().First(b => b.name == "queding").gameObject);
        Assert.True(Net(() => leyuan_panel_Script.Instance != null));
        Host.RunSeconds(0.5f);
        Assert.False(retry);
        Assert.False(wait.obj.activeSelf);
    }

    [Fact]
    public void TappingALevelOpensItsInfoAndStartJumpsIntoTheLevel()
    {
        HUDControl hud = Boot();
        GameBean.power = 20;
        // Adventure opens the map with level 1 open and its arrow shown. Starting the level takes
        // power from 20 to 14, a cost of 6, and loads Level0_0.
        Tap.Click(hud.bottomPanel.Find("maoxian").gameObject);
        Host.RunSeconds(2.5f);
        ButtonContol map = ButtonContol.Instance;
        Assert.Equal(1, GameBean.levelBean[0].open);
        Assert.True(map.JianTou.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Tap.Click(map.JuQingButton.transform.GetChild(0).gameObject));
        levelInfo_Script info = levelInfo_Script.Instance;
        Assert.Equal("第1关", info.levelID.text);
        Assert.Equal("雨林初探", info.levelName.text);
        Assert.False(info.nenglibuzu.activeSelf);
        Tap.Click(info.yd_next.gameObject);
        Assert.Equal(14, GameBean.power);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_0", 500));
    }

    [Fact]
    public void TrainingGroundRaisesAStatForGoldAndSendsAShortPlayerToTheShop()
    {
        HUDControl hud = Boot();
        // 600 gold pays one 500 raise, leaving 100, and total power goes from 750 to 900. The
        // second tap cannot be paid, so it opens shop tab 0 with the level still 2.
        GameBean.gold = 600;
        Tap.Click(shengjiScript.Instance.gameObject);
        shengji_panel_Script sj = shengji_panel_Script.Instance;
        Host.RunSeconds(2);
        Assert.Equal("等级1", sj.lv.text);
        Assert.Equal("500", sj.shuxingUpPrice[0].text);
        Assert.NotNull(sj.GetComponentInChildren<UpdateBear>());
        Tap.Click(sj.upShuxingButton[0]);
        Assert.Equal(2, GameBean.heroHpLv[0]);
        Assert.Equal(100, GameBean.gold);
        Assert.Equal("900", hud.zongnengli.GetComponentInChildren<Text>().text);
        Tap.Click(sj.upShuxingButton[0]);
        Assert.Equal(2, GameBean.heroHpLv[0]);
        Shop shop = hud.parent1.GetComponentInChildren<Shop>();
        Assert.True(shop.biaoqian[0].activeSelf);
    }

    [Fact]
    public void HonorStoneShowsMyRankInDigitsAndTheRankPanelListsTheTop()
    {
        GameServer.Server s = Server();
        Boot();
        Assert.True(Net(() => GameBean.upDataMyRank));
        HonorStoneRank stone = HonorStoneRank.Instance;
        Assert.True(stone.weiShangBang.activeSelf);
        Assert.Same(stone.WeiShangBang, stone.weiShangBang.GetComponent<SpriteRenderer>().sprite);
        // Nine rows scoring 5000 or more and the player at 100 put the player last. The list holds
        // 13 rows and the stone shows rank 13 as digits 1 and 3, with the third digit hidden.
        for (int i = 0; i < 9; i++) s.State.worldRank.Add(new GameServer.WorldRow { uid = "b" + i, name = "熊" + i, score = 5000 + i });
        s.State.worldRank.Find(r => r.uid == MyData.myUid).score = 100;
        // starTiaozhan on level 0 is set before the tap, as in every test here that opens the rank
        // panel.
        GameBean.levelBean[0].starTiaozhan = 1;
        Tap.Click(stone.gameObject);
        Assert.True(Net(() => leyuan_panel_Script.Instance != null));
        Host.RunSeconds(1);
        Assert.False(stone.weiShangBang.activeSelf);
        Assert.Equal(new[] { "shuzi1", "shuzi3" }, stone.ScoreNumbers.Take(2).Select(r => r.sprite.name));
        Assert.False(stone.ScoreNumbers[2].gameObject.activeSelf);
        leyuan_panel_Script ly = leyuan_panel_Script.Instance;
        Assert.Equal(13, ly.listParent.childCount);
        rankObj_Script first = ly.listParent.GetChild(0).GetComponent<rankObj_Script>();
        Assert.Equal("熊大", first.rankName.text);
        Assert.Same(ly.rank[0], first.rankNum.sprite);
        Assert.True(ly.weishangbang.activeSelf);
    }

    [Fact]
    public void NicknameChangeIsCheckedThenRenamedOnTheServer()
    {
        GameServer.Server s = Server();
        Boot();
        Assert.True(Net(() => GameBean.upDataMyRank));
        GameBean.levelBean[0].starTiaozhan = 1;
        Tap.Click(leyuanScript.Instance.gameObject);
        Assert.True(Net(() => leyuan_panel_Script.Instance != null));
        leyuan_panel_Script ly = leyuan_panel_Script.Instance;
        // Opening the rename panel sets ui_yindao to 800 and fills in the current world-rank name.
        Tap.Click(ly.transform.Find("gaiming").gameObject);
        Host.Run(2);
        setName_Script sn = setName_Script.Instance;
        Assert.Equal(GameData.myWorldRank.name, sn.myName.text);
        Assert.Equal(800, GameBean.ui_yindao);
        GameObject ok = sn.transform.Find("queding").gameObject;
        // An empty name, the unchanged name and a blocked word are each refused with their own
        // toast, checked without waiting on the server.
        foreach (var c in new[] { ("", "请输入昵称"), (GameData.myWorldRank.name, "昵称相同"), ("我是管理员", "昵称包含敏感字，无法使用！") })
        {
            sn.myName.text = c.Item1;
            Tap.Click(ok);
            Assert.True(Toast(c.Item2));
        }
        sn.myName.text = "熊二";
        Tap.Click(ok);
        // The Net result is not asserted here; the panel is still open after the first UpName
        // request. The second name succeeds, updates the list and the server row, and closes the
        // panel within 0.5 s.
        Net(() => s.Received.Any(r => r.StartsWith("UpName")));
        Host.Run(5);
        Assert.True(sn);
        sn.myName.text = "小熊猫";
        Tap.Click(ok);
        Assert.True(Net(() => ly.myName.text == "小熊猫"));
        Assert.True(Toast("昵称修改成功"));
        Assert.Equal("小熊猫", s.State.worldRank.Find(r => r.uid == MyData.myUid).name);
        Host.RunSeconds(0.5f);
        Assert.False(sn);
    }

    [Fact]
    public void SettingsClaimAllMailAndRedeemACodeOnTheServer()
    {
        Server();
        HUDControl hud = Boot();
        Assert.True(Net(() => GameBean.upDataMail));
        Tap.Click(hud.shezhi);
        Host.Run(2);
        shezhi_panel_Script sz = shezhi_panel_Script.Instance;
        Assert.Equal(1, sz.listParent.childCount);
        Assert.Equal("欢迎", sz.listParent.GetChild(0).GetComponent<mail_obj_Script>().mailName.text);
        Assert.True(sz.youjianHongdian.activeSelf);
        // The single mail is claimed with claim-all, which pays 1000 gold and 50 diamonds and
        // clears both red dots.
        Tap.Click(sz.youjianObj.transform.Find("yijianlingqu").gameObject);
        Assert.True(Net(() => Toast("领取成功")));
        Host.RunSeconds(0.5f);
        Assert.False(sz.youjianHongdian.activeSelf);
        Assert.False(hud.shezhiHongdian.activeSelf);
        Assert.Equal((1000, 50), (GameBean.gold, GameBean.diamond));
        Tab(sz, 1);
        // The code adds 5000 gold and 100 diamonds, seen 3.5 s after the success toast; a second
        // use of the same code is refused.
        sz.duihuanma.text = "BEAR2017";
        GameObject duihuan = sz.duihuanObj.transform.Find("duihuan").gameObject;
        Tap.Click(duihuan);
        Assert.True(Net(() => Toast("兑换成功")));
        Host.RunSeconds(3.5f);
        Assert.Equal((6000, 150), (GameBean.gold, GameBean.diamond));
        Tap.Click(duihuan);
        Assert.True(Net(() => Toast("兑换码无效或已使用")));
    }

    [Fact]
    public void SettingsSwitchMusicSoundAndQualityAndShowTheHelpPictures()
    {
        HUDControl hud = Boot();
        GameData.setYinyue(true);
        Tap.Click(hud.shezhi);
        shezhi_panel_Script sz = shezhi_panel_Script.Instance;
        Tab(sz, 2);
        Assert.True(sz.yinyue[0].activeSelf);
        // Music off stores 0 and stops the track, and sound on stores 1. Effects on shows dengdai,
        // and 0.2 s later quality is level 1 and saved in the JSON.
        Tap.Click(sz.yinyue[0]);
        Assert.Equal(0, GameBean.yinyue);
        Assert.True(sz.yinyue[1].activeSelf);
        Assert.False(Music.Instance().MusicSource.isPlaying);
        Tap.Click(sz.yinxiao[1]);
        Assert.Equal(1, GameBean.yinxiao);
        Tap.Click(sz.xiaoguo[1]);
        Assert.True(sz.dengdai.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.Equal((1, 1), (GameBean.xiaoguo, QualitySettings.GetQualityLevel()));
        Assert.Contains("\"xiaoguo\":1", PlayerPrefs.GetString("GameBean"));
        Tab(sz, 3);
        Assert.True(sz.bangzhuInfo[0].activeSelf);
        // On the help tab, the second label swaps page 0 for page 2, and tapping that page opens
        // the viewer on sprite 2.
        Tap.Click(sz.transform.Find("bangzhuObj/biaoqian2").gameObject);
        Assert.True(sz.bangzhuInfo[2].activeSelf && !sz.bangzhuInfo[0].activeSelf);
        Tap.Click(sz.bangzhuInfo[2]);
        yindaotu_panel_Script help = hud.parent1.GetComponentInChildren<yindaotu_panel_Script>();
        Assert.Same(help.sprite[2], help.image.sprite);
    }

    [Fact]
    public void TotalPowerPanelShowsTheRecommendedPowerAndItsButtonsOpenTheUpgrades()
    {
        HUDControl hud = Boot();
        Tap.Click(hud.zongnengli);
        zongnengli_panel_Script zn = hud.parent.GetComponentInChildren<zongnengli_panel_Script>();
        Host.Run(1);
        // The total of 750 is the role's 450 plus the weapon's 300, above the recommended 600, and
        // the warning is hidden. The upgrade shortcut closes this panel and opens training with
        // the close button shown.
        Assert.Equal(("750", "600", "450", "300"), (zn.zongnengli.text, zn.tuijiannengli.text, zn.juesenengli.text, zn.wuqinengli.text));
        Assert.False(zn.nenglibuzu.activeSelf);
        Assert.True(zn.shengjiHongdian.activeSelf);
        Tap.Click(zn.shengji);
        Host.RunSeconds(0.5f);
        Assert.False(zn);
        Assert.NotNull(shengji_panel_Script.Instance);
        Assert.True(hud.closeButton.activeSelf);
    }

    [Fact]
    public void WeaponUnlockBadgeOpensThePanelAndItsDetailsNeedLevelOne()
    {
        HUDControl hud = Boot();
        Tap.Click(hud.wuqijiesuo);
        wuqijiesuo_panel_Script wq = hud.parent.GetComponentInChildren<wuqijiesuo_panel_Script>();
        // At first the badge names level 1, and its details are refused with the unlock toast.
        // After weapon 0 is owned and level 1 cleared, setStage refreshes the badge, which then
        // names level 4 and opens the forge. Last() skips the earlier panel if it is still there.
        Assert.Equal("完成剧情关1获得", wq.info.text);
        Assert.Same(wq.wuqiSprite[0], wq.wuqi.sprite);
        Tap.Click(wq.chakanxiangqing.gameObject);
        Assert.True(Toast("完成剧情第1关解锁"));
        GameBean.wuqi[0] = 1;
        GameBean.levelBean[0].star = 1;
        hud.command = 0;
        hud.setStage(0);
        Tap.Click(hud.wuqijiesuo);
        wq = hud.parent.GetComponentsInChildren<wuqijiesuo_panel_Script>().Last();
        Assert.Equal("完成剧情关4获得", wq.info.text);
        Tap.Click(wq.chakanxiangqing.gameObject);
        Assert.NotNull(hud.parent.Find("duanzao_panel(Clone)"));
    }

    [Fact]
    public void LimitedOfferCountsDownAndIsClearedWhenItRunsOut()
    {
        HUDControl hud = Boot();
        // 3725 s is 1 h 2 min 5 s, so the label starts with 01:02:0 whichever second it reads.
        // Once the time has passed, the offer is hidden and the field emptied; the ticket label
        // picks up choujiangjuan a frame later.
        GameBean.xianshilibaoTime = DateTime.Now.AddSeconds(3725).ToString();
        Host.Run(1);
        Assert.True(hud.xianshi.activeSelf);
        Assert.StartsWith("01:02:0", hud.xianshiTime.text);
        GameBean.xianshilibaoTime = DateTime.Now.AddSeconds(-1).ToString();
        Host.Run(1);
        Assert.False(hud.xianshi.activeSelf);
        Assert.Equal("", GameBean.xianshilibaoTime);
        GameBean.choujiangjuan = 9;
        Host.Run(1);
        Assert.Equal("9", hud.choujiangjuanNum.text);
    }

    [Fact]
    public void FirstRunPlaysTheCgAndStartsOnlyOnceTheAgreementIsTicked()
    {
        HUDControl hud = Boot(true);
        CGControl cg = CGControl.Instance;
        // Boot(true) plays the CG with the top panel hidden: CG[2] replaces CG[0] by 13 s, and
        // over the next 9 s the logo drops 350.
        Assert.False(hud.topPanel.gameObject.activeSelf);
        Assert.True(cg.CG[0].activeSelf);
        Host.RunSeconds(13);
        Assert.True(cg.CG[2].activeSelf && !cg.CG[0].activeSelf);
        Vector3 logo = cg.image.transform.localPosition;
        Host.RunSeconds(9);
        Assert.Equal(logo.y - 350, cg.image.transform.localPosition.y, 3);
        Tap.Click(cg.jixu);
        Assert.True(hud.next.activeSelf);
        Host.RunSeconds(1.1f);
        // duihao starts ticked, and unticking it makes start refuse with a toast. The agreement
        // panel opens and closes; once ticked again, start removes the CG within 3.5 s and shows
        // the first dialog line.
        GameObject tongyi = hud.duihao.transform.parent.gameObject;
        Tap.Click(tongyi);
        Assert.False(hud.duihao.activeSelf);
        Tap.Click(cg.kaishiyouxi);
        Assert.True(Toast("请先同意用户协议"));
        Tap.Click(hud.next.transform.Find("xieyi").gameObject);
        xieyi_panel_Script xieyi = cg.GetComponentInChildren<xieyi_panel_Script>();
        Tap.Click(xieyi.transform.Find("guanbi").gameObject);
        Host.Run(1);
        Assert.False(xieyi);
        Tap.Click(tongyi);
        Tap.Click(cg.kaishiyouxi);
        Host.RunSeconds(3.5f);
        Assert.False(cg);
        Assert.True(hud.topPanel.gameObject.activeSelf);
        Assert.Equal("贝肯…快到我这里来吧…我在等你…", DialogManager2D.Instance.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void TutorialDialogsAndTapsLeadThroughTheTrainingGroundIntoLevelOne()
    {
        HUDControl hud = Boot(true);
        CGControl cg = CGControl.Instance;
        // NextButton skips the CG; continue and start follow, and each Talk taps the bubble
        // through its lines.
        Tap.Click(cg.NextButton);
        Host.RunSeconds(3.5f);
        Tap.Click(cg.jixu);
        Host.RunSeconds(1.1f);
        Tap.Click(cg.kaishiyouxi);
        Host.RunSeconds(2.6f);
        Assert.Equal(0, GameBean.ui_yindao);
        Talk();
        Assert.Equal(1, GameBean.ui_yindao);
        // At step 1 the training building is on the Highlight layer, with the finger and the grey
        // overlay shown. Talking again leaves the step at 1; only tapping the building advances
        // it, and that puts the building back on layer 0.
        GameObject xunlian = shengjiScript.Instance.gameObject;
        Assert.Equal(LayerMask.NameToLayer("Highlight"), xunlian.layer);
        Assert.True(hud.yd_shouzhi.gameObject.activeSelf && CameraMotion._instance.obj_grayImage.activeSelf);
        Talk();
        Assert.Equal(1, GameBean.ui_yindao);
        Tap.Click(xunlian);
        Assert.False(hud.yd_shouzhi.gameObject.activeSelf);
        Assert.Equal(0, xunlian.layer);
        Host.RunSeconds(2.5f);
        Assert.Equal(2, GameBean.ui_yindao);
        Talk();
        shengji_panel_Script sj = shengji_panel_Script.Instance;
        // The panel's back button is lifted under gaoloangBg and returned to the panel when
        // tapped. The guide then goes through 5, 7 and 8 via adventure and the map.
        Assert.Same(hud.gaoloangBg.transform, sj.back.parent);
        Tap.Click(sj.back.gameObject);
        Assert.Same(sj.transform, sj.back.parent);
        Host.RunSeconds(0.6f);
        Assert.Equal(5, GameBean.ui_yindao);
        Tap.Click(hud.bottomPanel.Find("maoxian").gameObject);
        Assert.Equal(7, GameBean.ui_yindao);
        Host.RunSeconds(1.1f);
        Talk();
        Assert.Equal(8, GameBean.ui_yindao);
        Tap.Click(ButtonContol.Instance.JuQingButton.transform.GetChild(0).gameObject);
        Host.RunSeconds(0.4f);
        Tap.Click(levelInfo_Script.Instance.yd_next.gameObject);
        // Starting level 1 ends the guide at 99, saves that as the PlayerPrefs int, and leaves
        // powerMax - 6 power.
        Assert.Equal(99, GameBean.ui_yindao);
        Assert.Equal(99, PlayerPrefs.GetInt("ui_yindao"));
        Assert.Equal(GameBean.powerMax - 6, GameBean.power);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_0", 500));
    }

    [Fact]
    public void UpgradingTheTrainingGroundShowsTheScaffoldThenUnlocksTheNextBear()
    {
        HUDControl hud = Boot();
        GameBean.gold = 5000;
        Tap.Click(shengjiScript.Instance.gameObject);
        Host.RunSeconds(2);
        // The upgrade takes 3000 of the 5000 gold. After 1.6 s the scaffold shows and the lobby
        // bear is hidden. After 3 s more, heroLv is 1 and bear 1 is unlocked, and the recommend
        // panel says so.
        Tap.Click(shengji_panel_Script.Instance.upButton);
        Assert.Equal(2000, GameBean.gold);
        Host.RunSeconds(1.6f);
        Assert.True(hud.shengjishiUp.activeSelf);
        Assert.False(InterfaceBear.instance.gameObject.activeSelf);
        Host.RunSeconds(3);
        Assert.Equal((1, 1), (GameBean.heroLv, GameBean.hero[1]));
        Assert.True(hud.shengjishiLv[1].activeSelf && !hud.shengjishiLv[0].activeSelf && !hud.shengjishiUp.activeSelf);
        Assert.Equal("解锁<color=#00f1fa>警官熊</color>", hud.parent.GetComponentInChildren<juesetuijian_panel_Script>().tuijianInfo2.text);
        Host.RunSeconds(1.5f);
        Assert.True(InterfaceBear.instance.gameObject.activeSelf);
        // id is the index of the badge's sprite in juesejiesuoSprite. The badge then shows
        // hero[id]'s info, and its details open training on that bear.
        int id = Array.IndexOf(hud.juesejiesuoSprite, hud.juesejiesuo.transform.GetChild(1).GetComponent<Image>().sprite);
        Assert.True(hud.juesejiesuo.activeSelf);
        Tap.Click(hud.juesejiesuo);
        juesetuijian_panel_Script tuijian = hud.parent.GetComponentsInChildren<juesetuijian_panel_Script>().Last();
        Assert.Equal(GameData.hero[id].info, tuijian.tuijianInfo2.text);
        Tap.Click(tuijian.chakanxiangqing);
        Host.RunSeconds(2);
        Assert.Equal(id, shengji_panel_Script.Instance.id);
    }

    [Fact]
    public void ATrialCountOffersTheTrialBearAndTheLevelStartsWithIt()
    {
        HUDControl hud = Boot();
        // One trial use of bear 5 makes the recommend panel offer it. Taking the offer sets
        // bearCurrentIndexShiyong, and the level runs with bear 5.
        GameBean.heroShiyongNum[5] = 1;
        Tap.Click(hud.bottomPanel.Find("maoxian").gameObject);
        Host.RunSeconds(2.5f);
        Tap.Click(ButtonContol.Instance.JuQingButton.transform.GetChild(0).gameObject);
        Tap.Click(levelInfo_Script.Instance.yd_next.gameObject);
        juesetuijian_panel_Script tuijian = hud.parent.GetComponentInChildren<juesetuijian_panel_Script>();
        Assert.True(tuijian.shiyongtuijian.activeSelf);
        Tap.Click(tuijian.shiyongtuijian);
        Assert.Equal(5, GameBean.bearCurrentIndexShiyong);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_0", 500));
        Host.Run(5);
        Assert.Equal(5, GameRunSetting.getBearID());
    }

    [Fact]
    public void WithoutStaminaTheTrialBearOpensTheShopOnce()
    {
        HUDControl hud = Boot();
        GameBean.heroShiyongNum[5] = 1;
        // With no power, the trial is still chosen, and exactly one shop opens.
        GameBean.power = 0;
        Tap.Click(hud.bottomPanel.Find("maoxian").gameObject);
        Host.RunSeconds(2.5f);
        Tap.Click(ButtonContol.Instance.JuQingButton.transform.GetChild(0).gameObject);
        Tap.Click(levelInfo_Script.Instance.yd_next.gameObject);
        Tap.Click(hud.parent.GetComponentInChildren<juesetuijian_panel_Script>().shiyongtuijian);
        Assert.Equal(5, GameBean.bearCurrentIndexShiyong);
        Assert.Single(hud.parent1.GetComponentsInChildren<Shop>());
    }

    [Fact]
    public void TheTopBarsPacksOpenUnpaidAndTheTicketCounterOpensTheShopAtTickets()
    {
        HUDControl hud = Boot();
        // Two hours ahead reads 01:59: once any time has passed. Buying the pack fails with the
        // pay-failure toast and keeps the offer. First charge opens pack 1 with its buy button,
        // and the ticket counter opens shop tab 4.
        GameBean.xianshilibaoTime = DateTime.Now.AddHours(2).ToString();
        Host.Run(1);
        Assert.StartsWith("01:59:", hud.xianshiTime.text);
        Tap.Click(hud.xianshi);
        LibaoScript pack = hud.parent1.GetComponentInChildren<LibaoScript>();
        Assert.True(pack.libao[0].activeSelf);
        Tap.Click(pack.goumai);
        Assert.True(Toast("支付失败"));
        Assert.NotEmpty(GameBean.xianshilibaoTime);
        Tap.Click(hud.shouchong);
        Assert.Contains(hud.parent1.GetComponentsInChildren<LibaoScript>(), l => l.libao[1].activeSelf && l.goumai.activeSelf);
        Tap.Click(hud.choujiangjuanNum.transform.parent.gameObject);
        Assert.True(hud.parent1.GetComponentInChildren<Shop>().biaoqian[4].activeSelf);
    }

    [Fact]
    public void TappingTheLobbyBearsHeadBellyAndLegsPlaysTheirClipAndSound()
    {
        Boot();
        GameData.setYinxiao(true);
        InterfaceBear bear = InterfaceBear.instance;
        Music music = Music.Instance();
        // Both legs share sg_bear3; one second passes between taps.
        foreach ((string part, string clip, AudioClip sound) in new[] { ("Head", "tou", music.sg_bear1), ("Tripe", "duzi", music.sg_bear2), ("LeftLeg", "youjiao", music.sg_bear3), ("RightLeg", "zuojiao", music.sg_bear3) })
        {
            Tap.Click(bear.transform.Find(part).gameObject);
            Assert.True(bear.animation.IsPlaying(clip));
            Assert.Contains(music.GetComponents<AudioSource>(), a => a.clip == sound && a.isPlaying);
            Host.RunSeconds(1);
        }
    }

    [Fact]
    public void PaidBearsStayUnpaidAndTrialsNeedACount()
    {
        Boot();
        Tap.Click(shengjiScript.Instance.gameObject);
        Host.RunSeconds(2);
        shengji_panel_Script sj = shengji_panel_Script.Instance;
        // Two left taps reach bear 5, a paid one: its pay button fails and hero[5] stays 0. The
        // trial needs heroShiyongNum[5]; with 1 it repaints the lobby bear and starts a countdown
        // label beginning 29:5. buyOK then owns the bear, makes it current and ends the trial.
        Tap.Click(sj.transform.Find("zuo").gameObject);
        Tap.Click(sj.transform.Find("zuo").gameObject);
        Assert.Equal(5, sj.id);
        Assert.True(sj.rmbjiesuo.activeSelf);
        Tap.Click(sj.rmbjiesuo);
        Assert.True(Toast("支付失败"));
        Assert.Equal(0, GameBean.hero[5]);
        Tap.Click(sj.shiyongText.transform.parent.gameObject);
        Assert.True(Toast("未拥有试用次数"));
        GameBean.heroShiyongNum[5] = 1;
        Tap.Click(sj.shiyongText.transform.parent.gameObject);
        Assert.Equal(5, GameBean.bearCurrentIndexShiyong);
        Assert.Equal("Jiemianxiong_bear5", InterfaceBear.instance.render.material.mainTexture.name);
        Host.Run(1);
        Assert.StartsWith("29:5", sj.shiyongText.text);
        sj.buyOK();
        Assert.Equal((1, 5, 0), (GameBean.hero[5], GameBean.bearCurrentIndex, GameBean.bearCurrentIndexShiyong));
        Assert.False(sj.zhegai.activeSelf);
    }

    [Fact]
    public void LobbyBearsIdleTrainAndWearTheChosenSkin()
    {
        HUDControl hud = Boot();
        InterfaceBear bear = InterfaceBear.instance;
        // After 3.1 s, one of the two idle clips plays. saw.bear stays R from saw in the xz plane,
        // with exactly one of its children 1 and 2 shown.
        Host.RunSeconds(3.1f);
        Assert.True(bear.animation.IsPlaying("xiuxianidle01") || bear.animation.IsPlaying("fengmianxiuxiandaiji"));
        bearLevelup saw = UnityEngine.Object.FindObjectOfType<bearLevelup>();
        Vector3 d = saw.bear.position - saw.transform.position;
        Assert.Equal(saw.R, new Vector2(d.x, d.z).magnitude, 3);
        Assert.NotEqual(saw.bear.GetChild(1).gameObject.activeSelf, saw.bear.GetChild(2).gameObject.activeSelf);
        GameBean.hero[1] = 1;
        Tap.Click(shengjiScript.Instance.gameObject);
        Host.RunSeconds(2);
        shengji_panel_Script sj = shengji_panel_Script.Instance;
        Tap.Click(sj.transform.Find("you").gameObject);
        UpdateBear trainee = sj.GetComponentInChildren<UpdateBear>();
        Assert.True(trainee.animation.IsPlaying("ruchang1") && trainee.effect1.activeSelf && trainee.jHat.activeSelf);
        // chuzhan makes bear 1 current, repaints the lobby bear and sets its hat, shield and
        // glasses. Adventure then brings the diver to its target within 1.1 s.
        Tap.Click(sj.chuzhanButton);
        Assert.Equal(1, GameBean.bearCurrentIndex);
        Assert.Equal("Jiemianxiong_bear1", bear.render.material.mainTexture.name);
        Assert.True(bear.jHat.activeSelf && bear.shield.activeSelf && !bear.glass.activeSelf);
        Tap.Click(hud.bottomPanel.Find("maoxian").gameObject);
        ChooseLevelBear diver = CameraMotion._instance.chooseLevelBear;
        Host.RunSeconds(1.1f);
        Assert.Equal(diver.target.localPosition, diver.transform.localPosition);
    }

    [Fact]
    public void LotteryButtonBringsInTheWheelBearAndShowsTheMarquee()
    {
        GameServer.Server s = Server();
        // The award record added to the server state comes back as the marquee line. Net also
        // waits until severTime has been replaced by the server's time. A second tap sends no
        // further AwardMsg.
        s.State.awardRecords.Add("熊大|1");
        HUDControl hud = Boot();
        Assert.True(Net(() => GameBean.upDataMail && GameBean.severTime != "01/01/2016"));
        Host.RunSeconds(6);
        Tap.Click(hud.jubaopen);
        Assert.True(CameraMotion._instance.turntableBear.gameObject.activeSelf);
        Assert.True(Net(() => hud.parent.GetComponentInChildren<paomadengScript>() != null));
        Assert.Equal("<color=#c47ddb>熊大</color>获得<color=#00ff00>钻石</color>10", hud.parent.GetComponentInChildren<paomadengScript>().info.text);
        Assert.True(hud.jubaopenName.activeSelf);
        int asked = s.Received.Count(r => r.StartsWith("AwardMsg"));
        Tap.Click(hud.jubaopen);
        Host.Run(5);
        Assert.Equal(asked, s.Received.Count(r => r.StartsWith("AwardMsg")));
    }

    [Fact]
    public void WheelOpensFromTheLobbyAfterALevelIsLeft()
    {
        EnterLevel();
        // ui_yindao is set to 999 before the level is left through pause and exit; back in the
        // lobby, the wheel panel and its bear appear.
        GameBean.ui_yindao = 999;
        Tap.Click(UnityEngine.Object.FindObjectOfType<GameHUDControl>().topPanel.transform.Find("pause").gameObject);
        Host.Run(1);
        Tap.Click(UnityEngine.Object.FindObjectOfType<PauseScript>().exit);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
        Host.Run(3);
        Tap.Click(HUDControl.Instance.jubaopen);
        Host.Run(1);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<jubaopen_panel_Script>());
        Assert.True(CameraMotion._instance.turntableBear.gameObject.activeSelf);
    }

    [Fact]
    public void ChallengeLevelInfoShowsTheLevelRankAndTheActivityMarkerExplainsItself()
    {
        Server();
        // The lobby boots on the map (gameBack) with six levels cleared and no challenge star.
        // After the activity arrives, tiaozhan[1] sets levelType to 1.
        GameBean.ui_yindaoTiaozhan = 1;
        HUDControl.gameBack = true;
        HUDControl hud = Boot();
        for (int i = 0; i < 6; i++) GameBean.levelBean[i].star = 1;
        GameBean.levelBean[0].starTiaozhan = 0;
        Assert.True(Net(() => ActivityManager.Instance.activity_WZDW != null));
        Host.RunSeconds(0.2f);
        Tap.Click(hud.tiaozhan[1]);
        Assert.Equal(1, GameBean.levelType);
        Host.RunSeconds(1.1f);
        Tap.Click(ButtonContol.Instance.TiaoZhanButton.transform.GetChild(0).gameObject);
        levelInfo_Script info = levelInfo_Script.Instance;
        // Challenge level 1 asks for 12 power and 1200 ability and shows its warning. Two server
        // rows fill the rank list, the top row with the rank 0 and hero 0 sprites, and there is no
        // best result yet.
        Assert.Equal(("第1关", "12", "1200"), (info.levelID_T.text, info.tiliText_T.text, info.tiaozhanxuqiuPower.text));
        Assert.True(info.nenglibuzu_T.activeSelf);
        Assert.True(Net(() => info.listParent.childCount == 2));
        levelRank_obj_Script row = info.listParent.GetChild(0).GetComponent<levelRank_obj_Script>();
        Assert.Equal(("熊大", "3000"), (row.rankName.text, row.jifen.text));
        Assert.Same(info.rank[0], row.rankNum.sprite);
        Assert.Same(info.heroSprite[0], row.touxiang.sprite);
        Assert.Equal("未通关", info.zuigaoCount.text);
        // The leaderboard slides to y -23 in 0.6 s; back returns tiaozhan to 0 and paihang to
        // -500. The activity toast is gone 3.1 s after it shows.
        Tap.Click(info.tiaozhan.Find("paihangbang").gameObject);
        Host.RunSeconds(0.6f);
        Assert.Equal(-23, info.paihang.rectTransform().anchoredPosition.y, 3);
        Tap.Click(info.paihang.Find("fanhui").gameObject);
        Host.RunSeconds(0.6f);
        Assert.Equal((0, -500), (info.tiaozhan.rectTransform().anchoredPosition.y, info.paihang.rectTransform().anchoredPosition.y));
        Host.RunSeconds(1);
        Tap.Click(hud.activity);
        Assert.True(Toast("活动关卡，详情点击主界面活动按钮"));
        Host.RunSeconds(3.1f);
        Assert.False(Toast("活动关卡，详情点击主界面活动按钮"));
    }

    [Fact]
    public void LevelsStayShutUntilTheirTurnAndAWeakBearIsOfferedHelpFirst()
    {
        HUDControl hud = Boot();
        // With no power, level 2 is refused until level 1 is cleared. With 13 cleared, level 13
        // asks for challenge 8 and opens no info. Level 4 warns of low ability: the first start
        // offers rmb15, the second opens shop tab 2, and power stays 0.
        GameBean.power = 0;
        Transform row = ButtonContol.Instance.JuQingButton.transform;
        Tap.Click(row.GetChild(1).gameObject);
        Assert.True(Toast("请先通关上一关"));
        for (int i = 0; i < 13; i++) GameBean.levelBean[i].star = 1;
        Tap.Click(row.GetChild(12).gameObject);
        Assert.True(Toast("请先通关挑战模式第8关"));
        Assert.False(levelInfo_Script.Instance);
        Tap.Click(row.GetChild(3).gameObject);
        levelInfo_Script info = levelInfo_Script.Instance;
        Assert.True(info.nenglibuzu.activeSelf);
        Tap.Click(info.yd_next.gameObject);
        Assert.True(hud.parent.GetComponentInChildren<juesetuijian_panel_Script>().rmb15.activeSelf);
        Tap.Click(info.yd_next.gameObject);
        Assert.True(hud.parent1.GetComponentInChildren<Shop>().biaoqian[2].activeSelf);
        Assert.Equal(0, GameBean.power);
    }

    [Fact]
    public void MapOpensOnTheCurrentLevelWhenItIsPastTheFirstScreen()
    {
        Boot();
        // Index 13 is the current level, so the map opens with the camera at x 26, the arrow 26 to
        // the right of the level row, and the town bear hidden.
        GameBean.levelBean[13].star = 0;
        MapAfter(13);
        Host.RunSeconds(1);
        Assert.False(InterfaceBear.instance.gameObject.activeSelf);
        Assert.True(HUDControl.Instance.fanhui.activeSelf);
        Assert.Equal(26, CameraInertiaMove.Instance.transform.localPosition.x, 3);
        Assert.Equal(26, ButtonContol.Instance.JianTou.transform.position.x - ButtonContol.Instance.JuQingButton.transform.position.x, 3);
    }

    [Fact]
    public void BackFromTheMapAfterALevelAndFromTheLotteryGoesToTheTown()
    {
        // gameBack makes the lobby boot on the map, and the boot clears it. Going back to town,
        // from the map or from the wheel, puts the bear at its boot position plus (2.5, 0, -4.8),
        // resets the diver and places fanhui at y 40.
        HUDControl.gameBack = true;
        HUDControl hud = Boot();
        Assert.False(HUDControl.gameBack);
        CameraMotion cm = CameraMotion._instance;
        InterfaceBear bear = InterfaceBear.instance;
        Vector3 home = bear.transform.position + new Vector3(2.5f, 0, -4.8f);
        Host.RunSeconds(1);
        Tap.Click(hud.fanhui);
        Assert.Equal(CameraMotion.StateType.TYPE_ZhuCheng, CameraMotion.type);
        Host.RunSeconds(1.1f);
        Assert.True(bear.gameObject.activeSelf && !cm.XuanGuanXiangJi_Script.activeSelf);
        Assert.Equal(home, bear.transform.position);
        Assert.Equal(Vector3.zero, cm.chooseLevelBear.transform.localPosition);
        Assert.Equal(40, hud.fanhui.transform.rectTransform().anchoredPosition.y, 3);
        Tap.Click(hud.jubaopen);
        Host.RunSeconds(1.1f);
        Assert.False(bear.gameObject.activeSelf);
        Tap.Click(hud.fanhui);
        Host.RunSeconds(1.1f);
        Assert.Equal(CameraMotion.StateType.TYPE_ZhuCheng, CameraMotion.type);
        Assert.True(bear.gameObject.activeSelf);
        Assert.False(cm.turntableBear.gameObject.activeSelf || jubaopen_panel_Script.Instance.gameObject.activeSelf);
        Assert.Equal(40, hud.fanhui.transform.rectTransform().anchoredPosition.y, 3);
    }

    [Fact]
    public void AdventureFromTheTownShowsTheStoryChallengeSwitchAndBackHidesIt()
    {
        HUDControl hud = Boot();
        // The mode switch is hidden in town. Adventure shows it at y 29 with fanhui at -22; back
        // drops it to -70 and moves the bear by the same offset.
        RectTransform moshi = hud.putong[0].transform.parent.rectTransform();
        InterfaceBear bear = InterfaceBear.instance;
        Vector3 home = bear.transform.position + new Vector3(2.5f, 0, -4.8f);
        Assert.False(moshi.gameObject.activeSelf);
        Tap.Click(hud.bottomPanel.Find("maoxian").gameObject);
        Host.RunSeconds(1.1f);
        Assert.True(moshi.gameObject.activeSelf);
        Assert.Equal(29, moshi.anchoredPosition.y, 3);
        Assert.Equal(-22, hud.fanhui.transform.rectTransform().anchoredPosition.y, 3);
        Tap.Click(hud.fanhui);
        Host.RunSeconds(1.5f);
        Assert.Equal(-70, moshi.anchoredPosition.y, 3);
        Assert.Equal(home, bear.transform.position);
    }

    [Fact]
    public void HudButtonsOpenTheirPanelsAndFeedbackAsksTheServerFirst()
    {
        GameServer.Server s = Server();
        HUDControl hud = Boot();
        Net(() => GameBean.upDataMail);
        // The event panel writes gameNum 1 to the saved JSON. Feedback opens only after one
        // QueryFeedback is answered. The lobby panel opens shop tab 0 and is gone one frame after
        // its back button.
        Tap.Click(hud.huodong);
        Assert.NotNull(hud.parent.Find("huodong_panel(Clone)"));
        Assert.Contains("\"gameNum\":1", PlayerPrefs.GetString("GameBean"));
        Tap.Click(hud.fankui);
        Assert.Null(hud.parent.Find("fankui_panel(Clone)"));
        Assert.True(Net(() => hud.parent.Find("fankui_panel(Clone)") != null));
        Assert.Single(s.Received, r => r.StartsWith("QueryFeedback"));
        Tap.Click(hud.topPanel.Find("lobby").gameObject);
        Transform lobby = hud.parent.Find("LobbyHUD_panel(Clone)");
        Tap.Click(lobby.Find("shangcheng").gameObject);
        Assert.True(hud.parent1.GetComponentInChildren<Shop>().biaoqian[0].activeSelf);
        Tap.Click(lobby.Find("fanhui").gameObject);
        Host.Run(1);
        Assert.False(lobby);
    }

    [Fact]
    public void RankActivityShowsAPlayerWithNoChallengeScoreUnrankedWithNothingToClaim()
    {
        Server();
        HUDControl hud = Boot();
        Assert.True(Net(() => ActivityManager.Instance.activity_WZDW != null));
        Tap.Click(hud.huodong);
        Host.Run(2);
        huodong_panel_Script p = hud.parent.GetComponentInChildren<huodong_panel_Script>();
        // On tab 4, with no challenge score, the unranked marker shows and neither row's child 4
        // is active.
        Tap.Click(p.biaoqianObj[4]);
        Assert.True(p.weishangbang.activeSelf);
        Assert.False(p.wangzheduanweiObj[0].transform.GetChild(4).gameObject.activeSelf || p.wangzheduanweiObj[1].transform.GetChild(4).gameObject.activeSelf);
    }

    [Fact]
    public void TheRankActivityAndTheForgeOpenTheirRulesAndEachRulesPanelCloses()
    {
        Server();
        HUDControl hud = Boot();
        GameBean.levelBean[0].star = GameBean.levelBean[0].starTiaozhan = 1;
        Tap.Click(leyuanScript.Instance.gameObject);
        Assert.True(Net(() => leyuan_panel_Script.Instance != null));
        // Both rules panels are still open when the loop reaches them, and each closes within 0.5
        // s.
        Tap.Click(leyuan_panel_Script.Instance.transform.Find("guize").gameObject);
        Tap.Click(leyuan_panel_Script.Instance.transform.Find("guanbi").gameObject);
        Host.RunSeconds(1);
        Tap.Click(duanzaoScript.Instance.gameObject);
        Host.RunSeconds(1);
        Tap.Click(hud.parent.Find("duanzao_panel(Clone)/bg/guize").gameObject);
        foreach (string guize in new[] { "guize2_panel(Clone)", "guize_panel(Clone)" })
        {
            Tap.Click(hud.parent.Find(guize + "/back/close").gameObject);
            Host.RunSeconds(0.5f);
            Assert.False(hud.parent.Find(guize));
        }
    }

    [Fact]
    public void NoticePanelShowsTheServersNotices()
    {
        // Each '~' becomes a line break and the notices are joined by line breaks, as the expected
        // toast text shows.
        Server().State.notices = new System.Collections.Generic.List<string> { "停服维护~今晚10点", "新活动" };
        HUDControl hud = Boot();
        Assert.True(Net(() => GameData.noitce.Count == 2));
        Tap.Click(hud.topPanel.Find("gonggao").gameObject);
        Host.Run(1);
        Assert.True(Toast("停服维护\n今晚10点\n新活动"));
    }

    [Fact]
    public void SmallHelpersShowPrizeDigitsLevelNumbersLocksAndLotteryNotices()
    {
        // Two lottery records, 10 of type 1 and 0 of type -1, with updateJubaopenInfo set to false
        // before boot.
        GameBean.jubaopenBean.Add(new jubaopenBean { time = "05月01日", num = 10, type = 1 });
        GameBean.jubaopenBean.Add(new jubaopenBean { time = "05月02日", num = 0, type = -1 });
        HUDControl.updateJubaopenInfo = false;
        HUDControl hud = Boot();
        PriceNum prize = UnityEngine.Object.FindObjectOfType<PriceNum>();
        // The prize counter reads 1000 as the digit sprites 1, 0, 0, 0 with the fifth hidden.
        // Level 12 shows the digits 1 and 2, chapter 2 shows a 2, and all four locks are open.
        Assert.Equal(new[] { "shuzi1", "shuzi0", "shuzi0", "shuzi0" }, Enumerable.Range(1, 4).Select(i => prize.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite.name));
        Assert.False(prize.transform.GetChild(5).gameObject.activeSelf);
        Transform level12 = ButtonContol.Instance.JuQingButton.transform.GetChild(11).Find("num");
        Assert.Equal(("shuzi1", "shuzi2"), (level12.GetComponent<SpriteRenderer>().sprite.name, level12.GetChild(0).GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal("shuzi2", UnityEngine.Object.FindObjectsOfType<ChooseLevelModleNumInitial>().Single(n => n.transform.parent.name == "zhang2").GetComponent<SpriteRenderer>().sprite.name);
        LockSprite_mc[] locks = UnityEngine.Object.FindObjectsOfType<LockSprite_mc>();
        Assert.Equal(4, locks.Length);
        Assert.All(locks, l => Assert.True(l.gameObject.activeSelf && !l.lockedSprites.activeSelf));
        Transform notices = NoticePlat.Instance.transform;
        Assert.Equal(2, notices.childCount);
        // The type -1 record is row 0 and the diamond record row 1; the strip slides to x 0 within
        // 0.5 s.
        Assert.Equal("<color=#FFFFFFFF>05月02日</color><color=#00FF00FF>获得</color>谢谢参与", notices.GetChild(0).GetComponent<NoticeItem>().info.text);
        NoticeItem diamonds = notices.GetChild(1).GetComponent<NoticeItem>();
        Assert.Equal("zuanshi", diamonds.sprite.overrideSprite.name);
        Assert.EndsWith("x10</color>", diamonds.info.text);
        Host.RunSeconds(0.5f);
        Assert.Equal(0, notices.rectTransform().anchoredPosition.x, 3);
    }

    [Fact]
    public void GuideArrowWearsItsSectionsTextureAndPointsAtItsAngle()
    {
        Boot();
        // guanID 14 gives both parts the texture jg_jiantou_2, and the angle of 45 comes out as z
        // 135, 90 more.
        GameBean.guanID = 14;
        GuideArrow arrow = Scenes.GuideArrow(null, 45);
        Host.Run(1);
        Assert.Equal("jg_jiantou_2", arrow.transform.GetChild(0).GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal("jg_jiantou_2", arrow.transform.GetChild(1).GetChild(0).GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal(135, arrow.obj.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void LotterySpinTurnsTheWheelWithTheBearAndPaysThePrize()
    {
        GameServer.Server s = Server();
        // One prize of id 1 and 8 tickets. The bear spins once the server replies, the tickets
        // drop to 0, and 10 diamonds are paid about 4.3 s later, with the wheel at z 320 and an
        // x10 notice added.
        s.State.prizes = new System.Collections.Generic.List<GameServer.Prize> { new GameServer.Prize { id = 1 } };
        HUDControl hud = Boot();
        Net(() => GameBean.upDataMail);
        GameBean.choujiangjuan = 8;
        Tap.Click(hud.jubaopen);
        jubaopen_panel_Script wheel = jubaopen_panel_Script.Instance;
        TurntableBear bear = CameraMotion._instance.turntableBear;
        Host.RunSeconds(1.2f);
        Tap.Click(wheel.transform.Find("choujiang").gameObject);
        Assert.True(Net(() => bear.animation.IsPlaying("zhuanpan")));
        Host.RunSeconds(0.6f);
        Assert.Equal(0, GameBean.choujiangjuan);
        Host.RunSeconds(3.7f);
        Assert.Equal(10, GameBean.diamond);
        Assert.True(bear.animation.IsPlaying("tanshou"));
        Assert.Equal(320, wheel.zhuanpan1.localEulerAngles.z, 1);
        Assert.EndsWith("x10</color>", NoticePlat.Instance.transform.GetChild(0).GetComponent<NoticeItem>().info.text);
    }

    // The lobby reopened on the level map (back from a level) with the first levels cleared; its boss figures: ball, claw, gorilla.
    static MapBoss[] MapAfter(int cleared)
    {
        // Loading must be seen before the lobby for the wait to pass; sorting by bossID gives the
        // order named above.
        for (int i = 0; i < cleared; i++) GameBean.levelBean[i].star = 1;
        HUDControl.gameBack = true;
        LoadLevel.loadLevel("Ui_HUD");
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 500));
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
        Host.Run(3);
        return UnityEngine.Object.FindObjectsOfType<MapBoss>().OrderBy(b => b.bossID).ToArray();
    }

    /// <summary>
    /// Texts of the speech bubbles under the HUD parent, picked out by their parent's name.
    /// </summary>
    static string[] Bubbles() { return HUDControl.Instance.parent.GetComponentsInChildren<Text>().Where(t => t.transform.parent.name.EndsWith("Dialog(Clone)")).Select(t => t.text).ToArray(); }

    /// <summary>
    /// True while any of the boss's emote objects is active.
    /// </summary>
    static bool Emote(MapBoss b) { return b.GetComponentInChildren<BQ_Effect>().obj_AllBQ.Any(o => o.activeSelf); }

    [Fact]
    public void MapBossesPastLevelFourPlayEmotesSpeakAndPose()
    {
        Boot();
        MapBoss[] b = MapAfter(4);
        Animation claw = b[1].GetComponent<Animation>();
        Assert.True(claw.IsPlaying("idle02"));
        // 60 s worth of frames at the current frame time; at 0.02 s that is 3000 frames.
        int frames = (int)(60 / Host.FrameTime);
        Assert.True(Host.RunUntil(() => Emote(b[0]) || Emote(b[1]), frames));
        Assert.True(Host.RunUntil(() => Bubbles().Contains("贝肯…快到我这里来吧…我在等你…"), frames));
        Assert.True(Host.RunUntil(() => Bubbles().Contains("全体外星人准备战斗！打倒倒霉熊后即刻侵攻地球！"), frames));
        Assert.True(Host.RunUntil(() => claw.IsPlaying("attack02"), frames));
        Assert.True(Host.RunUntil(() => claw.IsPlaying("idle02"), frames));
        Assert.True(Host.RunUntil(() => b[0].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("action_story"), frames));
    }

    [Fact]
    public void MapBossesKeepStillUntilLevelFourAndShowDefeatOnceTheStoryIsCleared()
    {
        Boot();
        MapBoss[] b = MapAfter(3);
        // With 3 levels cleared, nothing stirs for 40 s. With 12 cleared, the bosses show their
        // defeat state and lines. Setting levelType to 1 takes them out of it within two frames.
        Assert.False(Host.RunUntil(() => Emote(b[0]) || Emote(b[1]) || Bubbles().Length > 0 || b[1].GetComponent<Animation>().IsPlaying("attack02"), (int)(40 / Host.FrameTime)));
        b = MapAfter(12);
        Animator ball = b[0].GetComponent<Animator>();
        Assert.True(ball.GetCurrentAnimatorStateInfo(0).IsName("action_storyfinish"));
        Assert.True(b[1].GetComponent<Animation>().IsPlaying("die"));
        Assert.True(Host.RunUntil(() => Bubbles().Contains("……") && Bubbles().Contains("系统严重损坏……&%￥&…再战不能。"), (int)(60 / Host.FrameTime)));
        GameBean.levelType = 1;
        Host.Run(2);
        Assert.False(ball.GetCurrentAnimatorStateInfo(0).IsName("action_storyfinish"));
        Assert.True(b[1].GetComponent<Animation>().IsPlaying("idle02"));
    }
}
