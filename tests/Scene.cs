using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the example does, each test on a PlayerPrefs file of its own.</summary>
public abstract class Scene : IDisposable
{
    protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected void Launch(string scene = "Menu") => Play.Launch(Prefs, scene);

    /// <summary>From the menu into the Game scene, as the player goes.</summary>
    protected void LaunchGame()
    {
        Launch();
        Do("press Menu.OnLoadGame", "wait 0.2");
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Play.Run(command);
    }

    protected static T Get<T>(string name) where T : class => Play.Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected static bool Active(string name) => Play.Find(name).activeSelf;

    /// <summary>What the commands print.</summary>
    protected static string Output(params string[] commands)
    {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { Do(commands); }
        finally { Console.SetOut(old); }
        return text.ToString();
    }

    public void Dispose()
    {
        Assert.Equal(0, Engine.Errors);
        File.Delete(Prefs);
    }
}
