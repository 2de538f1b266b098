using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time, each on a fresh host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    /// <summary>A GameObject built inactive, as a scene holds it until it is loaded.</summary>
    protected static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent ?? Host.Inactive("Scene").transform, false);
        return go;
    }
}
