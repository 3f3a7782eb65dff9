using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's scene, started afresh for each test, and what the tests read of it.</summary>
static class Game
{
    public static UIDirector UI { get { return HEUIManager<UIDirector>.Instance; } }
    public static GameDataManager Data { get { return ElneDor<GameDataManager>.Instance; } }

    public static void Start(int seed = 1)
    {
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        HotPotScene.Start(seed);
    }

    public static T Screen<T>(UIDirector.UIType type) where T : HEBaseUI { return (T)UI.GetUI(type); }

    public static bool Shown(UIDirector.UIType type) { return UI.GetUI(type).gameObject.activeSelf; }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static T Field<T>(object target, string name)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(target);
        }
        throw new MissingFieldException(name);
    }

    /// <summary>What the action wrote to the console, as Debug.Log writes there.</summary>
    public static string Logged(Action action)
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>Taps while the sticks point at no food; the round ends.</summary>
    public static void Miss()
    {
        Assert.True(Host.RunUntil(() => !GameContext.IsToGetFood, 10f));
        Host.Press("Fire1");
        Host.Run(1f);
        Assert.False(GameContext.InGame);
    }

    /// <summary>Waits for a food in line and taps; the grab is done when the sticks are idle again.</summary>
    public static GameObject Grab()
    {
        Assert.True(Host.RunUntil(() => GameContext.IsToGetFood, 10f));
        GameObject food = GameContext.ToGetFoodTarget;
        Host.Press("Fire1");
        Host.Frame();
        Assert.True(Host.RunUntil(() => GameContext.ChopStickStatus == EChopStickStatus.IDLE, 10f));
        return food;
    }
}
