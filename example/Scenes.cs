// The host's part: builds each scene that the game loads by name, with the objects, names, paths,
// components and inspector values that the game's code looks up. Art is blank placeholders;
// prices, names and positions the code does not give are invented.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    /// <summary>The car and colour names that GameScript lists.</summary>
    public static readonly string[] CarNames = { "Raging Bird 317", "FireBolt 550", "ThunderWheels", "Last Resort", "Speed Master", "Dark Knight", "Road Hawk", "Ford Monster Truck" };
    public static readonly string[] ColorNames = { "blue", "yellow", "red", "green", "pink", "purple", "orange" };

    /// <summary>Objects of the scene being built, by name and by the inspector fields that point at them.</summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Builds the named scene's objects; the engine stand-in awakes them after.</summary>
    public static void Build(string name)
    {
        named.Clear();
        switch (name)
        {
            case "LoadingScene": LoadingScene(); break;
            case "HomeScreen": HomeScreen(); break;
            case "LoadingScene2": Make("ScriptLoading2", null, typeof(ScriptLoading2)); break;
            case "GameScene": GameScene(); break;
            case "TrackOptionsScene": TrackOptionsScene(); break;
            case "BackgroundOptionsScene": BackgroundOptionsScene(); break;
            default: Debug.Log($"(host) no scene named {name}"); break;
        }
        foreach (var script in Commands.All().SelectMany(g => g.GetComponents(typeof(MonoBehaviour)))) Serialized(script);
    }

    /// <summary>As the editor saves a script: public arrays are empty rather than missing, public texts empty.</summary>
    static void Serialized(Component script)
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (field.GetValue(script) == null && field.FieldType.IsArray)
                field.SetValue(script, Array.CreateInstance(field.FieldType.GetElementType(), 0));
            else if (field.GetValue(script) == null && field.FieldType == typeof(string))
                field.SetValue(script, "");
    }

    /// <summary>Starts the game afresh from its first scene, or from the one named.</summary>
    public static void Start(string scene = "LoadingScene")
    {
        Host.Reset();
        Host.SceneBuilder = Build;
        Host.LoadScene(scene);
    }

    static void LoadingScene()
    {
        MainCamera();
        var logo = Make("TextureLogo", null, typeof(UITexture), typeof(TweenPosition), typeof(TweenPosition));
        var tweens = logo.GetComponents<TweenPosition>();
        tweens[0].from = new Vector3(0, 400, 0);
        tweens[0].duration = 1;
        tweens[1].to = new Vector3(0, 10, 0);
        tweens[1].duration = 0.1f;
        tweens[1].enabled = false;
        Make("ScriptLoading", null, typeof(ScriptLoading)).GetComponent<ScriptLoading>().textureLogo = logo.GetComponent<UITexture>();
        MenuMusic();
    }

    /// <summary>The menu music object, kept across loads once made.</summary>
    static void MenuMusic()
    {
        if (GameObject.Find("AudioListener") == null)
            Make("AudioListener", null, typeof(BackgroundAudioScript)).GetComponent<BackgroundAudioScript>().audioClip = Clip("menu music");
    }

    /// <summary>
    /// The match plug-in's receiver: the server's calls come to Multi. The speed test downloads a file of
    /// this machine and pings this machine.
    /// </summary>
    static GameObject Multi(params Type[] components)
    {
        var multi = Make("Multi", null, new[] { typeof(AddUserToConstants) }.Concat(components).ToArray());
        if (multi.GetComponent<DownloadSpeedTest>() is DownloadSpeedTest speed)
        {
            speed.url = new Uri(typeof(Scenes).Assembly.Location).AbsoluteUri;
            speed.pingAddress = "127.0.0.1";
        }
        return multi;
    }

    static GameObject MainCamera(params Type[] components)
    {
        var camera = Make("Main Camera", null, new[] { typeof(Camera) }.Concat(components).ToArray());
        camera.tag = "MainCamera";
        return camera;
    }

    /// <summary>A new object under parent (or at the root) with the given components.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        foreach (var type in components) go.AddComponent(type);
        named[name] = go;
        return go;
    }

    /// <summary>The object at the path of names from the root, made where missing; the leaf gets the components.</summary>
    static GameObject At(string path, params Type[] components)
    {
        Transform current = null;
        foreach (var part in path.Split('/'))
            current = (current == null ? Host.Roots().FirstOrDefault(g => g.name == part)?.transform : current.Find(part))
                      ?? Make(part, current).transform;
        foreach (var type in components) current.gameObject.AddComponent(type);
        return current.gameObject;
    }

    /// <summary>A panel (UIPanel) at the path; fields name the inspector fields that point at it.</summary>
    static GameObject Panel(string path, string fields = null, params Type[] components) =>
        Alias(At(path, new[] { typeof(UIPanel) }.Concat(components).ToArray()), fields);

    /// <summary>A widget at the path with a UIPanel beside it, which the scripts fade.</summary>
    static GameObject Widget<T>(string path, string fields = null, params Type[] components) where T : UIWidget =>
        Alias(At(path, new[] { typeof(T), typeof(UIPanel) }.Concat(components).ToArray()), fields);

    /// <summary>A button named after the message its UIButtonMessage sends to target.</summary>
    static GameObject Button(string path, GameObject target, string fields = null, Type kind = null, string function = null)
    {
        var go = At(path, kind ?? typeof(UIButton), typeof(UIPanel), typeof(UIButtonMessage), typeof(BoxCollider));
        var message = go.GetComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = function ?? go.name;
        return Alias(go, fields);
    }

    static GameObject Alias(GameObject go, string fields)
    {
        foreach (var field in (fields ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)) named[field.Trim()] = go;
        return go;
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };
    public static Texture2D Art(string name) => new Texture2D(256, 128) { name = name };

    /// <summary>Makes the object a prefab: kept inactive, copied by Instantiate.</summary>
    static GameObject Prefab(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Fills the script's unset public fields: the object built under the field's name or an alias of it
    /// (an alias set to null leaves the field unset), else a new child named after the field for an NGUI
    /// part (widgets carry a UIPanel, which the scripts fade) or a game object, blank art, a clip or a skin.
    /// </summary>
    public static T Wire<T>(T script) where T : Component
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(script) is Object existing && existing) continue;
            var type = field.FieldType;
            if (named.TryGetValue(field.Name, out var found) && found is null) continue;
            if (!(found is null) && !found) found = null;
            if (typeof(Component).IsAssignableFrom(type) && (found != null || type.Name.StartsWith("UI")))
            {
                var child = found ?? Make(field.Name, script.transform);
                if (child.GetComponent(type) == null) child.AddComponent(type);
                if ((typeof(UIWidget).IsAssignableFrom(type) || type == typeof(UIButton)) && child.GetComponent<UIPanel>() == null)
                    child.AddComponent(typeof(UIPanel));
                field.SetValue(script, child.GetComponent(type));
            }
            else if (type == typeof(GameObject)) field.SetValue(script, found ?? Make(field.Name, script.transform));
            else if (type == typeof(Texture2D) || type == typeof(Texture)) field.SetValue(script, Art(field.Name));
            else if (type == typeof(AudioClip)) field.SetValue(script, Clip(field.Name));
            else if (type == typeof(GUISkin)) field.SetValue(script, new GUISkin());
        }
        return script;
    }
}
