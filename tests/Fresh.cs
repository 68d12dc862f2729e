using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine, event hub and save file for one test.</summary>
static class Fresh
{
    public static void Start()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Messenger.Cleanup();
        PlayerPrefs.Open(Path.GetTempFileName());
        UnityEngine.Random.InitState(1);
    }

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
