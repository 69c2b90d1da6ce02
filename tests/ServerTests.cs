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

    // Frames run until the reply has come back over real HTTP: each frame waits 2 ms, at most 2500 frames.
    static bool Until(Func<bool> done)
    {
        return Host.RunUntil(() => done() || Sleep(), 2500);
    }

    static bool Sleep()
    {
        System.Threading.Thread.Sleep(2);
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
}
