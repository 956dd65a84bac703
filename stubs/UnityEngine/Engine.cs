// Stand-in for the Unity engine (UnityEngine): time, screen, input, preferences, logging, levels,
// resources, audio, physics values, GUI, leaderboards and the network helpers the game calls.
// Not a rebuild: nothing is drawn or simulated; the host sets what the device and physics would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        internal static void Advance(float frame) { deltaTime = frame * timeScale; time += deltaTime; }
        internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1; }
    }

    /// <summary>The device's screen; the host sets its size and density.</summary>
    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static float dpi = 320;
    }

    /// <summary>The device's input; the host sets the axis, the tilt and the touches.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 acceleration;
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
    }

    public enum iPhoneTouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct iPhoneTouch { public iPhoneTouchPhase phase; }
    public static class iPhoneInput { public static iPhoneTouch[] touches = new iPhoneTouch[0]; }

    /// <summary>Saved preferences, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static IReadOnlyDictionary<string, object> All => values;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int fallback = 0) => values.TryGetValue(key, out var v) && v is int i ? i : fallback;
        public static float GetFloat(string key, float fallback = 0) => values.TryGetValue(key, out var v) && v is float f ? f : fallback;
        public static string GetString(string key, string fallback = "") => values.TryGetValue(key, out var v) && v is string s ? s : fallback;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(Convert.ToString(message, CultureInfo.InvariantCulture));
    }

    public static class Application
    {
        /// <summary>The host builds the named scene at the end of the frame.</summary>
        public static void LoadLevel(string name) => Host.RequestLevel(name);
    }

    public static class Resources
    {
        /// <summary>The art is not in the sources: a blank texture named after the path stands in.</summary>
        public static Object Load(string path) => new Texture2D(64, 64) { name = path };
    }

    public static class RenderSettings { public static Material skybox; }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(64, 64) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main =>
            Host.Live().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Light : Behaviour { public float intensity = 1; }
    public class LensFlare : Behaviour { public float brightness = 1; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float drag;
    }

    public class Collider : Component { }
    public class BoxCollider : Collider { }

    /// <summary>The host sets rpm; the game's torque and steering are kept.</summary>
    public class WheelCollider : Collider
    {
        public float rpm, motorTorque, steerAngle;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
        public Collider thisCollider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
    }

    public struct RaycastHit { public Collider collider; }

    /// <summary>
    /// No physics simulation. Colliders have no size: a ray hits an active collider that it passes
    /// within half a unit of, leaving out those that hold its start.
    /// </summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
        {
            var d = direction.normalized;
            return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Select(c => c.transform.position)
                .Any(p => Vector3.Distance(p, origin) > 0.5f && Vector3.Distance(p, origin + d * Mathf.Clamp(Vector3.Dot(p - origin, d), 0, distance)) <= 0.5f);
        }
    }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) => Debug.Log($"Gizmo sphere at {center} r {radius}");
    }

    public class GUIStyleState { public Texture2D background; }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState();
        public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
    }

    public class GUISkin : Object { public GUIStyle box = new GUIStyle(); }

    /// <summary>Immediate-mode GUI: nothing is drawn; the host's click point decides which button was pressed.</summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
        public static Matrix4x4 matrix => new Matrix4x4();

        /// <summary>Where the open window's contents start: inside GUI.Window, rects are relative to it.</summary>
        static Vector2 origin;

        static bool Clicked(Rect r, string what)
        {
            r = new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height);
            Host.GuiDrawn.Add($"button {what} at {r}");
            return Host.GuiClick is Vector2 p && r.Contains(p);
        }

        public static bool Button(Rect r, string text) => Clicked(r, $"\"{text}\"");
        public static bool Button(Rect r, string text, GUIStyle style) => Clicked(r, $"\"{text}\"");
        public static bool Button(Rect r, Texture image, GUIStyle style) => Clicked(r, image?.name ?? "");
        public static void Label(Rect r, string text) => Host.GuiDrawn.Add($"label \"{text}\" at {r}");
        public static void Label(Rect r, string text, GUIStyle style) => Label(r, text);
        public static void DrawTexture(Rect r, Texture image) => Host.GuiDrawn.Add($"texture {image?.name} at {r}");
        public static Rect Window(int id, Rect r, WindowFunction func, Texture image, GUIStyle style)
        {
            Host.GuiDrawn.Add($"window {id} {image?.name} at {r}");
            origin = new Vector2(r.x, r.y);
            try { func(id); }
            finally { origin = new Vector2(0, 0); }
            return r;
        }
    }

    /// <summary>The signed-in player as the sign-in service reports it: nobody, unless it says so.</summary>
    public class LocalUser
    {
        public string userName = "";
        public bool authenticated;
        public void Authenticate(Action<bool> callback) => callback(authenticated);
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        public static readonly List<(long score, string board)> Reported = new List<(long, string)>();
        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard shown");
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Reported.Add((score, board));
            Debug.Log($"Social: score {score} reported to {board}");
            callback(true);
        }
    }

    /// <summary>Fetches its URL (file:// or http://) in the background; a coroutine waits until it is done.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly System.Threading.Tasks.Task<byte[]> fetch;
        public WWW(string url)
        {
            fetch = url.StartsWith("file://")
                ? System.IO.File.ReadAllBytesAsync(new Uri(url).LocalPath)
                : client.GetByteArrayAsync(url);
        }
        public bool isDone => fetch.IsCompleted;
        /// <summary>Null once the download succeeded; why it failed otherwise.</summary>
        public string error => fetch.IsFaulted ? fetch.Exception.GetBaseException().Message : null;
    }

    /// <summary>Pings the address in the background; time is the round trip in milliseconds, -1 when it failed.</summary>
    public class Ping
    {
        readonly System.Threading.Tasks.Task<long> send;
        public Ping(string address) { send = Send(address); }

        static async System.Threading.Tasks.Task<long> Send(string address)
        {
            try
            {
                using (var p = new System.Net.NetworkInformation.Ping())
                {
                    var reply = await p.SendPingAsync(address, 1000);
                    return reply.Status == System.Net.NetworkInformation.IPStatus.Success ? reply.RoundtripTime : -1L;
                }
            }
            catch (Exception) { return -1L; }
        }

        public bool isDone => send.IsCompleted;
        public int time => isDone ? (int)send.Result : -1;
        public void DestroyPing() { }
    }
}
