using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and fresh progress, loads the player's scenes through the
/// engine's entry point, acts as a person would, and reads what a person would see: objects shown,
/// texts, the trace, PlayerPrefs and the scene loaded.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly List<string> trace = new List<string>();
    protected Hudscript hud;

    protected Play()
    {
        Engine.Reset();
        Engine.Output = trace.Add;
        Preferences.Instance.Reset();
        Constants.selectedLevel = 1;
        LevelSelection.changeOccour = false;
        StoreHandler.get50Coin = StoreHandler.pack1 = StoreHandler.pack2 = StoreHandler.pack3 = false;
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        Assert.DoesNotContain(trace, line => line.StartsWith("exception"));
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>The city, at the saved level given.</summary>
    protected void Start(int level)
    {
        GameData.SetCurrentLevel(level);
        Load("GamePlay");
        hud = Get<Hudscript>();
    }

    protected static PlayerHealthController Health => Obj("Player").GetComponent<PlayerHealthController>();

    /// <summary>What a button's event does: the call, then a frame.</summary>
    protected static void Click(Action handler)
    {
        handler();
        Engine.Frame();
    }

    protected static void Wait(float seconds) => Engine.Run(seconds);

    protected static void Enter(string a, string b) => Engine.Trigger("OnTriggerEnter", Obj(a), Obj(b));

    protected static GameObject Obj(string name) => Engine.Find(name) ?? GameObject.FindGameObjectWithTag(name);

    protected static bool Shown(string name) => Obj(name).activeInHierarchy;

    protected static T Get<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static string Scene => Engine.ActiveScene;

    protected int Count(string line) => trace.Count(l => l == line);
}
