// The host's input: turns typed commands into what the device, the player, the physics and the
// services would do (clicks, drags, triggers, moves, waits), and shows what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command line; a wrong one prints a one-line error.</summary>
    public static void Run(string line)
    {
        var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return;
        try
        {
            switch (a[0])
            {
                case "wait": Host.Run(F(a[1])); break;
                case "click": Click(Find(a[1])); break;
                case "press": Press(Find(a[1]), true); break;
                case "release": Press(Find(a[1]), false); break;
                case "drag": Drag(Find(a[1]), a[2]); break;
                case "slide": Slide(Find(a[1]), F(a[2])); break;
                case "trigger": case "stay": case "exit": Trigger(a[0], Find(a[1]), Find(a[2])); break;
                case "collide": case "separate": Collide(a[0] == "collide" ? "OnCollisionEnter" : "OnCollisionExit", Find(a[1]), Find(a[2])); break;
                case "move": Move(Find(a[1]), a.Skip(2).Select(F).ToArray()); break;
                case "gui": Host.GuiClick = new Vector2(F(a[1]), F(a[2])); Host.Step(); break;
                case "tilt": Input.acceleration = new Vector3(F(a[1]), F(a[2]), F(a[3])); break;
                case "axis": Input.axes["Horizontal"] = F(a[1]); break;
                case "send": Send(Find(a[1]), a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null); break;
                // As in the editor, no frame passes: fields are set before the component starts.
                case "add": Find(a[1]).AddComponent(ComponentType(a[2])); return;
                case "set": Set(Find(a[1]), a[2], a[3], string.Join(" ", a.Skip(4))); return;
                case "show": Show(); break;
                case "prefs": foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key)) Console.WriteLine($"  {p.Key} = {p.Value}"); break;
                default: Console.WriteLine($"unknown command: {a[0]}"); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"error: {e.Message}");
        }
        Host.Step();
    }

    /// <summary>The active object of that name (or path), searched through every level of the scene.</summary>
    public static GameObject Find(string name) =>
        GameObject.Find(name) ?? All().FirstOrDefault(g => g.activeInHierarchy && g.name == name)
        ?? throw new ArgumentException($"no active object named {name}");

    public static IEnumerable<GameObject> All() =>
        Host.Roots().SelectMany(r => Tree(r.transform)).Select(t => t.gameObject);

    static IEnumerable<Transform> Tree(Transform t) =>
        new[] { t }.Concat(t.Cast<Transform>().SelectMany(Tree));

    static Type ComponentType(string name) =>
        typeof(MonoBehaviour).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
        ?? throw new ArgumentException($"no component named {name}");

    /// <summary>The object's collider; one without gets a box collider, as the physics needs one to report it.</summary>
    static Collider ColliderOf(GameObject go) => go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>();

    public static void Click(GameObject go)
    {
        UICamera.lastHit = new RaycastHit { collider = ColliderOf(go) };
        go.SendMessage("OnClick");
    }

    public static void Press(GameObject go, bool down)
    {
        UICamera.lastHit = new RaycastHit { collider = ColliderOf(go) };
        go.SendMessage("OnPress", down);
    }

    /// <summary>Drags the grid so that the named child is centred, then ends the drag; on a drag recognizer, moves the finger by DX.</summary>
    public static void Drag(GameObject grid, string child)
    {
        if (grid.GetComponent<DragGestureRecognizer>() is DragGestureRecognizer finger)
        {
            finger.Move(new Vector2(F(child), 0));
            return;
        }
        var centre = grid.GetComponent<UICenterOnChild>() ?? throw new ArgumentException($"{grid.name} is no grid");
        centre.centeredObject = grid.transform.Find(child)?.gameObject ?? throw new ArgumentException($"no child {child}");
        foreach (var panel in All().Select(g => g.GetComponent<UIDraggablePanel>()).Where(p => p != null))
            panel.onDragFinished?.Invoke();
    }

    /// <summary>Moves the slider, which sends its change to the objects its UIButtonMessage names.</summary>
    public static void Slide(GameObject go, float value)
    {
        (go.GetComponent<UISlider>() ?? throw new ArgumentException($"{go.name} is no slider")).value = value;
        go.SendMessage("OnClick");
    }

    /// <summary>The physics reports that other entered, stays in or left the trigger: both sides hear it.</summary>
    public static void Trigger(string kind, GameObject go, GameObject other)
    {
        var message = kind == "trigger" ? "OnTriggerEnter" : kind == "stay" ? "OnTriggerStay" : "OnTriggerExit";
        go.SendMessage(message, ColliderOf(other));
        other.SendMessage(message, ColliderOf(go));
    }

    /// <summary>The physics reports a collision's start or end: each side hears the other, their velocity difference and one contact facing it.</summary>
    public static void Collide(string message, GameObject go, GameObject other)
    {
        foreach (var (self, them) in new[] { (go, other), (other, go) })
            self.SendMessage(message, new Collision
            {
                gameObject = them,
                relativeVelocity = Velocity(self) - Velocity(them),
                contacts = new[] { new ContactPoint { normal = (self.transform.position - them.transform.position).normalized, thisCollider = ColliderOf(self) } },
            });
    }

    static Vector3 Velocity(GameObject go) => go.GetComponent<Rigidbody>()?.velocity ?? Vector3.zero;

    public static void Move(GameObject go, float[] v)
    {
        go.transform.position = new Vector3(v[0], v[1], v[2]);
        if (v.Length > 3) go.transform.eulerAngles = new Vector3(0, v[3], 0);
    }

    /// <summary>A server's or plug-in's call: the named method with a text argument, as native plug-ins send, or none.</summary>
    public static void Send(GameObject go, string method, string arg)
    {
        if (arg == null) go.SendMessage(method); else go.SendMessage(method, arg);
    }

    /// <summary>What the editor does: sets an inspector field to a number, text, flag, object name or the blank art or clip of that name.</summary>
    public static void Set(GameObject go, string component, string field, string value)
    {
        var c = go.GetComponent(component) ?? go.GetComponent(ComponentType(component)) ?? throw new ArgumentException($"no {component} on {go.name}");
        var f = c.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            ?? throw new ArgumentException($"no field {field} on {component}");
        var xyz = value.Split(',');
        object v = f.FieldType == typeof(string) ? value
            : f.FieldType == typeof(Vector3) ? new Vector3(F(xyz[0]), F(xyz[1]), F(xyz[2]))
            : f.FieldType == typeof(GameObject) ? Find(value)
            : typeof(Texture).IsAssignableFrom(f.FieldType) ? Scenes.Art(value)
            : f.FieldType == typeof(Material) ? new Material { name = value }
            : f.FieldType == typeof(AudioClip) ? Scenes.Clip(value)
            : typeof(Component).IsAssignableFrom(f.FieldType) ? Find(value).GetComponent(f.FieldType)
            : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture);
        f.SetValue(c, v);
    }

    /// <summary>
    /// Prints the scene as a player would see it, a line for each open panel: its texts, sprites,
    /// textures and faded widgets, and its clickable objects (marked *); then the cars, the main camera,
    /// the renderers' materials, the lights and flares, the sounds playing and what OnGUI drew.
    /// </summary>
    public static void Show()
    {
        Console.WriteLine($"[{Host.Scene} t={Time.time:F2}s] coins ${PlayerPrefs.GetFloat("VartualAmount"):n0}, banner: " +
            (MoPubAndroid.Banner == null ? "none" : MoPubAndroid.BannerHidden ? "hidden" : "shown"));
        var line = new List<string>();
        void Flush() { if (line.Count > 1 || (line.Count == 1 && !line[0].EndsWith(":"))) Console.WriteLine("  " + string.Join(" ", line)); line.Clear(); }
        var active = All().Where(g => g.activeInHierarchy).ToList();
        foreach (var go in active)
        {
            var panel = go.GetComponent<UIPanel>();
            if (panel != null && go.name.StartsWith("Panel"))
            {
                Flush();
                line.Add(go.name + (panel.alpha < 1 ? $"(alpha {panel.alpha:F2})" : "") + ":");
                continue;
            }
            var alpha = (go.GetComponent<UIWidget>()?.alpha ?? 1) * (panel?.alpha ?? 1);
            var faded = alpha < 1 ? $"(alpha {alpha:F2})" : "";
            if (go.GetComponent<UILabel>() is UILabel l) line.Add($"{go.name}{faded} \"{l.text}\"" + (l.color.Equals(Color.white) ? "" : $"({l.color})"));
            else if (go.GetComponent<UISprite>() is UISprite s) line.Add($"{go.name}{faded}={s.spriteName}");
            else if (go.GetComponent<UITexture>() is UITexture t) line.Add($"{go.name}{faded}=[{t.mainTexture?.name}]");
            if (go.GetComponent<UIButtonMessage>() != null || go.GetComponent<LanguageSelection>() != null) line.Add(go.name + faded + "*");
        }
        Flush();
        foreach (var car in active.Where(g => g.GetComponent<Rigidbody>() != null))
        {
            var wheel = car.GetComponentsInChildren(typeof(WheelCollider)).Cast<WheelCollider>().FirstOrDefault();
            Console.WriteLine($"  car {car.name} at {car.transform.position} yaw {car.transform.eulerAngles.y:F0} speed {car.GetComponent<Rigidbody>().velocity.magnitude:F1}" +
                (wheel == null ? "" : $" steer {wheel.steerAngle:F1} torque {wheel.motorTorque:F0}") +
                (car.GetComponent<AudioSource>() is AudioSource a ? $" engine {(a.isPlaying ? "on" : "off")} pitch {a.pitch:F2}" : ""));
        }
        if (Camera.main is Camera camera)
            Console.WriteLine($"  camera at {camera.transform.position} angles {camera.transform.eulerAngles} fov {camera.fieldOfView:F0}");
        foreach (var r in active.Select(g => g.GetComponent<Renderer>()).Where(r => r != null))
            Console.WriteLine($"  renderer {r.name} " + string.Join(", ", r.materials.Select(m => $"{m.color}" + (m.mainTexture == null ? "" : $" [{m.mainTexture.name}]"))));
        foreach (var light in active.Select(g => g.GetComponent<Light>()).Where(l => l != null))
            Console.WriteLine($"  light {light.name} intensity {light.intensity:F2}");
        foreach (var flare in active.Select(g => g.GetComponent<LensFlare>()).Where(f => f != null))
            Console.WriteLine($"  flare {flare.name} brightness {flare.brightness:F2}");
        foreach (var sound in active.SelectMany(g => g.GetComponents<AudioSource>()).Where(s => s.enabled && s.isPlaying))
            Console.WriteLine($"  sound {sound.name} {sound.clip?.name} volume {sound.volume:F2}" + (sound.mute ? " muted" : ""));
        foreach (var drawn in Host.GuiDrawn) Console.WriteLine($"  gui {drawn}");
    }
}
