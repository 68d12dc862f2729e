using System;
using System.Globalization;
using UnityEngine;

/// <summary>Starts the game: settings, scenes and prefabs, the first scene, then typed commands.
/// Settings: PLAYERPREFS_FILE (the save), GAME_SEED (random seed), ARENA_SERVER (arena address).</summary>
public static class Program
{
    public static void Main()
    {
        Start();
        Player.Run(Console.In, Console.Out);
    }

    /// <summary>Registers every scene and prefab and loads the first scene.</summary>
    public static void Start()
    {
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        string seed = Environment.GetEnvironmentVariable("GAME_SEED");
        UnityEngine.Random.InitState(seed == null ? Environment.TickCount : int.Parse(seed));
        // Like the editor's assets, the prefabs are made without any of their scripts running.
        Engine.Build(() =>
        {
            Prefabs.Register();
            StartScenes.Register();
            Town.Register();
            Stage.Register();
            Arena.Register();
        });
        Engine.LoadNow(StartScenes.First);
    }
}
