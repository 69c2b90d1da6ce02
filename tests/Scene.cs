// Test helpers: a fresh engine per test, and the objects a scene or prefab would hold.
using System;
using System.Collections;
using System.Collections.Generic;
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

    static List<(FieldInfo field, object value)> statics;

    /// <summary>As if the program started again: no objects, and every static field of the game's classes back to the value
    /// it had before the first test (lists and dictionaries emptied); arrays keep their values, as the profile keeps them.</summary>
    protected static void FreshProcess()
    {
        Host.Reset();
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
            if (!f.IsInitOnly && !f.FieldType.IsArray) f.SetValue(null, v);
            if (v is IList list && !f.FieldType.IsArray) list.Clear();
            if (v is IDictionary dict) dict.Clear();
        }
    }

    public virtual void Dispose()
    {
        Assert.Empty(Host.Exceptions);
        Host.Reset();
    }
}
