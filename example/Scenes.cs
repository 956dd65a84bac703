// The host's part: builds each scene that the game loads by name, with the objects, names, paths,
// components and inspector values that the game's code looks up. Art is blank placeholders;
// prices, names and positions the code does not give are invented.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    /// <summary>Builds the named scene's objects; the engine stand-in awakes them after.</summary>
    public static void Build(string name)
    {
        switch (name)
        {
            case "LoadingScene": LoadingScene(); break;
            default: Debug.Log($"(host) no scene named {name}"); break;
        }
    }

    /// <summary>Starts the game afresh from its first scene.</summary>
    public static void Start()
    {
        Host.Reset();
        Host.SceneBuilder = Build;
        Host.LoadScene("LoadingScene");
    }

    static void LoadingScene()
    {
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        var logo = Make("TextureLogo", null, typeof(UITexture), typeof(TweenPosition), typeof(TweenPosition));
        var tweens = logo.GetComponents<TweenPosition>();
        tweens[0].from = new Vector3(0, 400, 0);
        tweens[0].duration = 1;
        tweens[1].from = Vector3.zero;
        tweens[1].to = new Vector3(0, 10, 0);
        tweens[1].duration = 0.1f;
        tweens[1].enabled = false;
        Make("ScriptLoading", null, typeof(ScriptLoading)).GetComponent<ScriptLoading>().textureLogo = logo.GetComponent<UITexture>();
        if (GameObject.Find("AudioListener") == null)
            Make("AudioListener", null, typeof(BackgroundAudioScript)).GetComponent<BackgroundAudioScript>().audioClip = Clip("menu music");
    }

    /// <summary>A new object under parent (or at the root) with the given components.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Fills the script's unset public fields that hold a component, a game object or art: each gets a
    /// child named after the field (widgets carry a UIPanel too, which the scripts fade), or a blank texture.
    /// </summary>
    public static T Wire<T>(T script) where T : Component
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(script) is Object existing && existing) continue;
            var type = field.FieldType;
            if (typeof(Component).IsAssignableFrom(type))
            {
                var child = Make(field.Name, script.transform, type);
                if (typeof(UIWidget).IsAssignableFrom(type) || type == typeof(UIButton)) child.AddComponent(typeof(UIPanel));
                field.SetValue(script, child.GetComponent(type));
            }
            else if (type == typeof(GameObject)) field.SetValue(script, Make(field.Name, script.transform));
            else if (type == typeof(Texture2D) || type == typeof(Texture)) field.SetValue(script, new Texture2D(64, 64) { name = field.Name });
            else if (type == typeof(AudioClip)) field.SetValue(script, Clip(field.Name));
            else if (type == typeof(GUISkin)) field.SetValue(script, new GUISkin());
        }
        return script;
    }
}
