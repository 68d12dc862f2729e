using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine, event hub and save file for one test.</summary>
static class Fresh
{
    public static void Start(string prefs = null)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Debug.Sink = line => { };
        Engine.Reset();
        Messenger.Cleanup();
        file = prefs ?? Path.GetTempFileName();
        PlayerPrefs.Open(file);
        UnityEngine.Random.InitState(1);
    }

    static string file;

    /// <summary>Starts the game as the host does, on a new save or the given one.</summary>
    public static void Game(string prefs = null)
    {
        Start(prefs);
        Program.Start();
        UnityEngine.Random.InitState(1);
    }

    /// <summary>Saves, then starts the game again on the same save.</summary>
    public static void Restart()
    {
        PlayerPrefs.Save();
        Game(file);
    }

    /// <summary>Types commands into the host; returns what they print.</summary>
    public static string Do(params string[] commands)
    {
        string output = "";
        foreach (string c in commands) output += Player.Do(c);
        return output;
    }

    /// <summary>From the first scene into the town, past the first-run guide.</summary>
    public static void ToTown(bool guide = true)
    {
        Do("wait 3", "click EnterTown", "wait 0.5");
        if (guide) Do("click ProfileTab", "click ShopTab", "click SkillTab", "click MapTab", "wait 4");
    }

    public static string Text(string name) { return Player.Find(name).GetComponent<UILabel>().text; }

    public static T Init<T>() { return GameObject.Find("_InitCharacter").GetComponent<T>(); }

    /// <summary>Builds an object with the given scripts as a scene would, and runs one frame.</summary>
    public static GameObject Object(string name, params System.Type[] scripts)
    {
        GameObject go = null;
        Engine.Build(() =>
        {
            go = new GameObject(name);
            foreach (System.Type t in scripts) go.AddComponent(t);
        });
        Engine.Frame();
        return go;
    }
}
