using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        Marker.all.Clear();
        // The game's own statics, as a fresh run has them.
        CollisionChecker.killed = TutorialController.StopTut = false;
    }

    /// <summary>A prefab made in code, marked so that its instances can be found.</summary>
    protected static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(Host.Prefabs, false);
        go.AddComponent<Marker>();
        return go;
    }

    /// <summary>A GameObject built inactive, as a scene holds it until it is loaded.</summary>
    protected static GameObject Make(string name, Transform parent = null, bool rect = false) =>
        GameScenes.Child(name, parent == null ? GameScenes.Root("Scene") : parent.gameObject, rect);
}

/// <summary>Put on a prefab: records each instance as it wakes.</summary>
public class Marker : MonoBehaviour
{
    public static readonly List<Marker> all = new List<Marker>();

    void Awake() => all.Add(this);
}

/// <summary>Runs the start program's scenes: the splash, then the game scene one second later.</summary>
public abstract class GameTest : EngineTest
{
    protected static CollisionChecker Kite => GameScenes.kite;
    protected static DistanceCounter Dc => GameScenes.dc;
    protected static LevelGenerator Lg => GameScenes.lg;

    protected static void Play(bool free = false)
    {
        GameScenes.Register(free);
        Host.StartFirstScene();
        Host.Run(1.05f);
    }

    /// <summary>A contact of the kite with other, as the physics engine would report it.</summary>
    protected static void Touch(GameObject other, string contact = "OnTriggerEnter2D") =>
        Kite.gameObject.SendMessage(contact, other.GetComponent<Collider2D>());

    /// <summary>A pickup placed on the level, tagged as its kind.</summary>
    protected static GameObject Pickup(string tag)
    {
        GameObject go = new GameObject(tag) { tag = tag };
        go.AddComponent<Collider2D>();
        go.transform.SetParent(Lg.ParentPatch.transform, false);
        go.transform.localPosition = new Vector3(0, 400, 0);
        return go;
    }

    /// <summary>The i-th of the level's built objects that still stand.</summary>
    protected static GameObject Hurdle(int i) => Lg.generatedHurdles.Cast<GameObject>().Where(h => h).ElementAt(i);
}
