// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the frame loop, coroutines, Invoke,
// messages, end-of-frame destroy and level loading. Host is the stand-in's side for the program
// that plays the engine's part (the example, the tests): it builds scenes and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a scene's behaviours in place of the engine's player loop. Host keeps the live objects,
    /// coroutines, pending Invoke calls and a queue of objects to destroy, and each Step advances
    /// time and then calls, in turn, Start, FixedUpdate, Update, ready coroutines, due invokes,
    /// LateUpdate, OnGUI, the queued destroys and any requested level load. Messages are found by
    /// reflection, by name and by type, and cached. Each coroutine is a stack of enumerators, and a
    /// yield sets the test it waits on. LoadScene first removes every root not kept on load, then
    /// awakes the roots that SceneBuilder made; Reset clears objects, queues, time, preferences and
    /// input.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void ResetCopy() { awoken = false; started = false; }

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);

        public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
        public void InvokeRepeating(string method, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Invocation { owner = this, method = method, due = Time.time + time, repeat = repeatRate });
        public void CancelInvoke() => Host.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string method) => Host.invokes.RemoveAll(i => i.owner == this && i.method == method);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> ready;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Host
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool loading;
        static string pendingLevel;

        /// <summary>Game time of one frame, in seconds, before timeScale.</summary>
        public static float FrameTime = 0.02f;
        /// <summary>Builds the named scene's objects with new GameObject/AddComponent; the stand-in then awakes them.</summary>
        public static Action<string> SceneBuilder = name => { };
        /// <summary>Where the game's logs go.</summary>
        public static Action<string> Log = Console.WriteLine;
        /// <summary>Exceptions the game's code threw, logged and kept, as the engine goes on after them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string Scene { get; private set; }
        public static int Frame { get; private set; }
        /// <summary>Where the player clicks the next OnGUI pass (GUI coordinates), or null.</summary>
        public static Vector2? GuiClick;
        /// <summary>What the last OnGUI pass drew.</summary>
        public static readonly List<string> GuiDrawn = new List<string>();

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

        /// <summary>The objects of the running scene that have no parent.</summary>
        public static IEnumerable<GameObject> Roots() => Live().Where(g => g.transform.parent == null);

        /// <summary>Destroys every object (kept ones too), clears time, preferences, input and queues: a fresh start.</summary>
        public static void Reset()
        {
            foreach (var g in Live().Where(g => g.transform.parent == null)) Remove(g);
            objects.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear(); Errors.Clear(); GuiDrawn.Clear();
            pendingLevel = null; Scene = null; Frame = 0; GuiClick = null;
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Input.axes.Clear();
            Input.acceleration = Vector3.zero;
        }

        /// <summary>Loads a scene at once: all but the kept objects go, the builder makes the new ones, they awake.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in Live().Where(g => g.transform.parent == null && !g.keptOnLoad)) Remove(g);
            objects.RemoveAll(g => g.destroyed);
            Scene = name;
            loading = true;
            var before = objects.Count;
            try { SceneBuilder(name); }
            finally { loading = false; }
            foreach (var g in objects.Skip(before).Where(g => g.transform.parent == null).ToList()) Awaken(g);
        }

        internal static void RequestLevel(string name) => pendingLevel = name;

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, OnGUI, destroys, level loads.</summary>
        public static void Step()
        {
            Frame++;
            Time.Advance(FrameTime);
            foreach (var mb in Behaviours().Where(b => !b.started).ToList())
                if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                }
            // FixedUpdate runs once per Step here, on the frame's time, unlike Unity, which runs
            // it on its own fixed time step, zero or more times a frame.
            Each("FixedUpdate");
            Each("Update");
            foreach (var r in routines.ToList())
                if (!r.done && routines.Contains(r) && (r.ready == null || r.ready())) Advance(r);
            routines.RemoveAll(r => r.done || r.owner.destroyed);
            foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                if (!i.owner.destroyed && i.owner.gameObject.activeInHierarchy) Call(i.owner, i.method);
            }
            Each("LateUpdate");
            GuiDrawn.Clear();
            // OnGUI runs once per Step here, and GuiClick counts only in that pass; Unity calls
            // OnGUI several times a frame, once for each GUI event.
            Each("OnGUI");
            GuiClick = null;
            FlushDestroyed();
            if (pendingLevel != null)
            {
                var level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        /// <summary>Steps frames for that much game time (frames go on while timeScale is 0).</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Step();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string method)
        {
            foreach (var mb in Behaviours())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, method);
        }

        internal static void Awaken(GameObject root)
        {
            foreach (var t in root.transform.SelfAndDescendants().ToList())
                if (t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components.ToList()) Awake(c);
        }

        internal static void Awake(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Deactivated(GameObject root)
        {
            foreach (var t in root.transform.SelfAndDescendants().ToList())
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    routines.RemoveAll(r => r.owner == mb);
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                }
        }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in batch.Where(o => !o.destroyed))
                {
                    if (o is GameObject g) Remove(g);
                    else if (o is Component c)
                    {
                        if (c is MonoBehaviour mb && mb.awoken)
                        {
                            if (mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                            Call(mb, "OnDestroy");
                        }
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
            }
            objects.RemoveAll(g => g.destroyed);
        }

        static void Remove(GameObject g)
        {
            if (g.activeInHierarchy) Deactivated(g);
            foreach (var t in g.transform.SelfAndDescendants().ToList())
            {
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Call(mb, "OnDestroy");
                foreach (var c in t.gameObject.components) c.destroyed = true;
                t.gameObject.destroyed = true;
            }
            g.transform.parentField?.children.Remove(g.transform);
            routines.RemoveAll(r => r.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner };
            r.stack.Push(routine);
            Advance(r);
            if (!r.done) routines.Add(r);
            return r;
        }

        /// <summary>Runs a coroutine up to its next wait: null waits a frame, WaitForSeconds game time, WWW its download.</summary>
        static void Advance(Coroutine r)
        {
            r.ready = null;
            while (r.stack.Count > 0)
            {
                var top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); r.stack.Clear(); break; }
                if (!more) { r.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: r.stack.Push(nested); continue;
                    case WaitForSeconds w: var due = Time.time + w.seconds; r.ready = () => Time.time >= due; return;
                    case WWW www: r.ready = () => www.isDone; return;
                    case Coroutine other: r.ready = () => other.done || other.owner.destroyed; return;
                    default: var frame = Frame; r.ready = () => Frame > frame; return;
                }
            }
            r.done = true;
        }

        /// <summary>Sends a message to every component of the object that has the method.</summary>
        internal static void Send(GameObject g, string method, object value, bool hasValue)
        {
            // A message that no component takes is dropped without a word here, unlike Unity's
            // SendMessage, which by default logs an error when there is no receiver.
            foreach (var c in g.components.ToList())
                if (!c.destroyed) Call(c, method, value, hasValue);
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal static object Call(Component c, string method, object value = null, bool hasValue = false)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, method), out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == method && m.GetParameters().Length <= 1));
                methods[(type, method)] = found = list.ToArray();
            }
            var chosen = hasValue
                ? found.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                  ?? found.FirstOrDefault(m => m.GetParameters().Length == 0)
                : found.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (chosen == null) return null;
            try { return chosen.Invoke(c, chosen.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Log($"{e.GetType().Name}: {e.Message}\n{e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
        }
    }
}
