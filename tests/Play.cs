using System.Collections.Generic;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh as the example does, and keeps what it logs.</summary>
public static class Play
{
    public static readonly List<string> Log = new List<string>();

    public static void Fresh()
    {
        Host.Reset();
        Log.Clear();
        Host.Log = Log.Add;
        Host.SceneBuilder = Scenes.Build;
    }

    /// <summary>Loads a scene that the given code builds, as a host would.</summary>
    public static void Scene(System.Action build)
    {
        Fresh();
        Host.SceneBuilder = _ => build();
        Host.LoadScene("Test");
        Host.Step();
    }

    public static void Start()
    {
        Fresh();
        Host.LoadScene("LoadingScene");
    }
}
