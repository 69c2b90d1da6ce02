// Test helpers: a fresh engine per test, and the objects a scene or prefab would hold.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Host.Reset();
        Application.RootFolder = Path.Combine(Path.GetTempPath(), "bear-game-tests", Guid.NewGuid().ToString("N"));
    }

    public virtual void Dispose()
    {
        Assert.Empty(Host.Exceptions);
        Host.Reset();
    }

    /// <summary>An inactive object: add components and set their inspector fields, then Activate, as a scene load would.</summary>
    protected static GameObject Inactive(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(false);
        return go;
    }
}
