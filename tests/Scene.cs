// Test helpers: a fresh engine per test, and the objects a scene or prefab would hold.
using System;
using System.Collections;
using System.Reflection;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        FreshProcess();
        Application.RootFolder = Path.Combine(Path.GetTempPath(), "bear-game-tests", Guid.NewGuid().ToString("N"));
    }

    /// <summary>As if the program started again: no objects, and the tables and profile lists the game fills once per run empty.</summary>
    protected static void FreshProcess()
    {
        Host.Reset();
        foreach (Type t in new[] { typeof(GameData), typeof(GameBean) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.GetValue(null) is IList list && !f.FieldType.IsArray) list.Clear();
    }

    public virtual void Dispose()
    {
        Assert.Empty(Host.Exceptions);
        Host.Reset();
    }
}
