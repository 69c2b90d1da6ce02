// Test helpers: a fresh engine per test, and the objects a scene or prefab would hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for scene tests: each starts from a fresh engine and static state, and gets the static
/// arrays back after it.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        // The fresh start runs first so the arrays saved below are in their starting state.
        FreshProcess();
        // Each test saves into its own folder, so files from one test never reach another.
        Application.RootFolder = Path.Combine(Path.GetTempPath(), "bear-game-tests", Guid.NewGuid().ToString("N"));
        foreach ((FieldInfo f, object _) in statics)
            if (f.FieldType.IsArray)
            {
                Array a = (Array)f.GetValue(null);
                arrays.Add((f, a, (Array)a?.Clone()));
            }
    }

    // The static arrays as the test found them (the fresh start keeps arrays, as the profile keeps them), put back after it.
    readonly List<(FieldInfo field, Array array, Array values)> arrays = new List<(FieldInfo, Array, Array)>();

    /// <summary>
    /// Captured once, on the first fresh start, before any test has changed them.
    /// </summary>
    static List<(FieldInfo field, object value)> statics;

    /// <summary>Runs frames until c holds, for at most the given seconds of game time.</summary>
    protected static bool Till(Func<bool> c, float seconds = 10) { return Host.RunUntil(c, (int)(seconds / Host.FrameTime)); }

    /// <summary>The game started as the first scene holds it, run until the lobby has started; cg: the first-run CG plays.</summary>
    protected static HUDControl Boot(bool cg = false)
    {
        Scenes.Hook(LoadLevel.SceneName.Ui_HUD);
        // 0 plays the first-run CG, 2 skips it.
        Scenes.Resident(LoadLevel.SceneName.Ui_HUD).isShowCg = cg ? 0 : 2;
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Ui_HUD", 500));
        Host.Run(3);
        return HUDControl.Instance;
    }

    /// <summary>The server stand-in started on a free port, and the game's setting pointed at it.</summary>
    protected static GameServer.Server Serve()
    {
        // Port 0 lets the system pick a free port; the listener is stopped so the server can bind
        // that port.
        System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        GameServer.Server server = new GameServer.Server(((System.Net.IPEndPoint)l.LocalEndpoint).Port);
        l.Stop();
        server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
        return server;
    }

    /// <summary>A finger taps the screen once.</summary>
    protected static void Touch()
    {
        Input.SetMouseButton(0, true);
        Host.Run(1);
        Input.SetMouseButton(0, false);
        Host.Run(1);
    }

    /// <summary>Boots as the first scene does (the joystick on, as a new process has it), then enters level guan through the
    /// loading scene as the lobby does, with the profile's chests, the four weapons and the tutorials done; the bear stands at
    /// x 0 facing right. hpLv, when given, is the bear's HP level; loaded, when given, runs as the level's scene has loaded,
    /// before its first frame (a story downloaded for the level, say).</summary>
    protected static void EnterLevel(int guan = 3, int levelType = 0, int bearID = 0, int hpLv = 0, Action loaded = null)
    {
        InputManager.joystickPlay();
        Boot();
        GameBean.wuqi = new[] { 1, 1, 1, 1 };
        GameBean.guanID = guan;
        GameBean.levelType = levelType;
        GameBean.ui_yindao = 300;
        if (hpLv > 0) GameBean.heroHpLv[bearID] = hpLv;
        GameRunSetting.setBearID(bearID, false);
        LoadLevel.LoadScene("Level0_" + guan);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Level0_" + guan, 500));
        loaded?.Invoke();
        Host.Run(5);
    }

    /// <summary>As if the program started again: no objects, and every static field of the game's classes back to the value
    /// it had before the first test (lists and dictionaries emptied); arrays keep their values, as the profile keeps them.</summary>
    protected static void FreshProcess()
    {
        Host.Reset();
        // A fixed seed gives every test the same random sequence.
        UnityEngine.Random.InitState(1);
        if (statics == null)
        {
            statics = new List<(FieldInfo, object)>();
            foreach (Type t in typeof(GameData).Assembly.GetTypes())
                if (!t.ContainsGenericParameters)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.Name.Contains("<"))
                            statics.Add((f, f.GetValue(null)));
        }
        foreach ((FieldInfo f, object v) in statics)
        {
            // Readonly fields cannot be set back, so their lists and dictionaries are emptied in
            // place instead.
            if (!f.IsInitOnly && !f.FieldType.IsArray) f.SetValue(null, v);
            if (v is IList list && !f.FieldType.IsArray) list.Clear();
            if (v is IDictionary dict) dict.Clear();
        }
    }

    public virtual void Dispose()
    {
        foreach ((FieldInfo f, Array a, Array values) in arrays)
        {
            // The values go back into the same array object, and the field gets that object back
            // even where a test put a new array in it.
            if (a != null) Array.Copy(values, a, values.Length);
            if (!f.IsInitOnly) f.SetValue(null, a);
        }
        // Any exception the engine logged during the test fails it here, after the arrays are
        // back.
        Assert.Empty(Host.Exceptions);
        Host.Reset();
    }
}
