// The host's part: starts the server stand-in, builds the launch scene and runs the frame loop, as Unity's player would.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        LoadLevel.SceneName startScene = args.Length > 0 ? (LoadLevel.SceneName)Enum.Parse(typeof(LoadLevel.SceneName), args[0]) : LoadLevel.SceneName.Ui_HUD;
        using GameServer.Server server = new GameServer.Server(GameServer.Server.PortSetting());
        server.Start();
        Scenes.Hook(startScene);
        Scenes.Launch();
        bool ok = Host.RunUntil(() => SceneManager.GetActiveScene().name == startScene.ToString(), 3000);
        Host.RunSeconds(5);
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name + " after " + Time.time.ToString("F2") + " s, " + Host.Exceptions.Count + " script exceptions");
        return ok ? 0 : 1;
    }
}
