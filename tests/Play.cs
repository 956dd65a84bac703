using System.Collections.Generic;
using System.Linq;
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

    /// <summary>Starts afresh with these preferences and waits for the home screen.</summary>
    public static void Home(params (string key, object value)[] prefs)
    {
        Fresh();
        foreach (var (key, value) in prefs)
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        Host.LoadScene("LoadingScene");
        Commands.Run("wait 4.2");
    }

    /// <summary>From a fresh start with these preferences, a Quick Race up to the green light.</summary>
    public static GameScript Race(params (string key, object value)[] prefs)
    {
        Home(prefs);
        Type("click QuickRace", "wait 4.1", "wait 6.3");
        return Object("UIGameObject").GetComponent<GameScript>();
    }

    /// <summary>Types the commands into the example, one a line.</summary>
    public static void Type(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    public static GameObject Object(string name) => Commands.Find(name);
    public static bool Open(string name) => Commands.All().Any(g => g.name == name && g.activeInHierarchy);
    public static string Text(string name) => Object(name).GetComponent<UILabel>().text;
    public static string Sprite(string name) => Object(name).GetComponent<UISprite>().spriteName;
    public static float Coins => PlayerPrefs.GetFloat("VartualAmount");
    public static bool Logged(string line) => Log.Contains(line);

    /// <summary>What `show` prints.</summary>
    public static string Shown()
    {
        var shown = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(shown);
        try { Type("show"); }
        finally { System.Console.SetOut(console); }
        return shown.ToString();
    }

    /// <summary>A private field's value, read as the inspector's debug view would.</summary>
    public static T Private<T>(object script, string field) =>
        (T)script.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(script);
}
