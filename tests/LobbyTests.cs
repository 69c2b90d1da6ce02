using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : SceneTest
{
    GameServer.Server server;

    public LobbyTests()
    {
        foreach (Type t in new[] { typeof(GameBean), typeof(HUDControl), typeof(CGControl), typeof(EmailManage), typeof(chongshiScript), typeof(ButtonContol), typeof(CameraMotion), typeof(SaveData) })
            t.TypeInitializer?.Invoke(null, null);
    }

    public override void Dispose()
    {
        server?.Dispose();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        base.Dispose();
    }

    // The server stand-in on a free port, as the game's setting points at it.
    GameServer.Server Server()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        server = new GameServer.Server(port);
        server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
        return server;
    }

    // The game started as the first scene holds it, run until the lobby has started; cg: the first-run CG plays.
    static HUDControl Boot(bool cg = false)
    {
        Scenes.Hook(LoadLevel.SceneName.Ui_HUD);
        Scenes.Resident(LoadLevel.SceneName.Ui_HUD).isShowCg = cg ? 0 : 2;
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
        Host.Run(3);
        return HUDControl.Instance;
    }

    static T Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    static bool Toast(string text)
    {
        return UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.text == text);
    }

    [Fact]
    public void LobbyBootSetsUpTheTownAndAsksTheServer()
    {
        GameServer.Server s = Server();
        GameBean.isNewDay = true;
        HUDControl hud = Boot();
        Assert.True(Host.RunUntil(() => GameBean.upDataMail && GameBean.upDataMyRank, 200));
        Assert.Equal(7, GameBean.baoxiangBean.Count);
        Assert.True(hud.shengjishiLv[0].activeSelf);
        Assert.False(hud.shengjishiLv[1].activeSelf);
        Assert.Equal("完成剧情第1关解锁", hud.wuqijiesuo.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("750", hud.zongnengli.GetComponentInChildren<Text>().text);
        Assert.NotNull(hud.parent.Find("denglujiangli_panel(Clone)"));
        Assert.True(hud.shezhiHongdian.activeSelf);
        Assert.Contains(s.Received, r => r.StartsWith("OneselfWorldTop"));
    }
}
