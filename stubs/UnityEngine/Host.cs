// The host's part of the engine stand-in, and the only members that Unity itself lacks: run frames
// at a fixed frame time, feed device input, register blank prefabs and level builders, reset the
// whole world, and read back what the scripts ended in (Events) and an Animator's state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Each frame is 0.02 s of unscaled time, so each frame holds one fixed step.</summary>
        public const float FrameTime = 0.02f;
        const double FixedStep = 0.02;

        /// <summary>What the scripts ended in, in order: "level:", "url:", "clip:", "log:", "ad:", "intent:", "quit".</summary>
        public static readonly List<string> Events = new List<string>();
        public static string LoadedLevel { get; private set; } = "";

        internal static double now, levelStart, fixedTime;
        internal static long frame;
        /// <summary>Unscaled time: each frame is FrameTime, whatever timeScale is.</summary>
        internal static double RealTime => frame * FixedStep;
        internal static string pendingLevel;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Pending { public MonoBehaviour owner; public string method; public double at; public float rate; }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Frame();
        }

        /// <summary>Start, FixedUpdate and physics, Update, coroutines and invokes, visibility, then destruction and level loads.</summary>
        public static void Frame()
        {
            frame++;
            Input.BeginFrame();
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours().Where(b => b.enabled && !b.started))
                {
                    mb.started = any = true;
                    if (Call(mb, "Start", null) is IEnumerator e) mb.StartCoroutine(e);
                }
            }
            double scaled = FrameTime * Time.timeScale;
            now += scaled;
            for (fixedTime += scaled; fixedTime >= FixedStep - 1e-9; fixedTime -= FixedStep)
            {
                Time.deltaTime = (float)FixedStep;
                Each("FixedUpdate");
                Physics2D.Step((float)FixedStep);
            }
            Time.deltaTime = (float)scaled;
            Each("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!coroutines.Contains(c) || !c.Ready) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !c.Step()) coroutines.Remove(c);
            }
            foreach (Pending p in invokes.ToList())
            {
                if (p.owner.destroyed) { invokes.Remove(p); continue; }
                if (now < p.at - 1e-6) continue;
                if (p.rate > 0) p.at += p.rate; else invokes.Remove(p);
                Call(p.owner, p.method, null);
            }
            Camera cam = Camera.main;
            foreach (GameObject g in objects.ToList())
            {
                Renderer r = g.GetComponent<Renderer>();
                if (r == null || g.destroyed) continue;
                bool seen = cam != null && g.activeInHierarchy && r.enabled && cam.Sees(g.transform);
                if (seen != r.visible) { r.visible = seen; Send(g, seen ? "OnBecameVisible" : "OnBecameInvisible", null); }
            }
            foreach (var d in destroyQueue.Where(d => d.at <= now + 1e-6).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingLevel != null) Load();
        }

        static void Load()
        {
            objects.ToList().ForEach(DestroyNow);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Physics2D.Reset();
            LoadedLevel = pendingLevel;
            pendingLevel = null;
            levelStart = now;
            Events.Add("level:" + LoadedLevel);
            if (builders.TryGetValue(LoadedLevel, out Action build)) build();
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                g.transform.children.ToList().ForEach(t => DestroyNow(t.gameObject));
                g.transform.parentLink?.children.Remove(g.transform);
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            else if (o is Component c && !(c is Transform)) c.go.components.Remove(c);
            else return;
            o.destroyed = true;
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        internal static IEnumerable<GameObject> Scene() => objects.Where(g => !g.destroyed && g.activeInHierarchy);
        static List<MonoBehaviour> Behaviours() => Scene().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, method, null);
        }

        internal static void Send(GameObject go, string method, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && Call(mb, method, arg) is IEnumerator e) mb.StartCoroutine(e);
        }

        /// <summary>Calls a script's method by name, private ones too; null when it has none.</summary>
        internal static object Call(MonoBehaviour target, string name, object arg)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>Holds or releases a key, as a device would.</summary>
        public static void SetKey(KeyCode key, bool down) => SetButton("key:" + key, down);

        /// <summary>Holds or releases a named button, as a device would.</summary>
        public static void SetButton(string name, bool down)
        {
            if (down) Input.held.Add(name); else Input.held.Remove(name);
        }

        /// <summary>Sets an axis, as a device would.</summary>
        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        /// <summary>Makes an object a prefab, out of the scene, that Resources.Load finds by this name.</summary>
        public static GameObject Prefab(string name, GameObject prefab)
        {
            prefabs[name] = prefab;
            objects.RemoveAll(g => g.transform.IsIn(prefab.transform));
            return prefab;
        }

        /// <summary>The builder that Application.LoadLevel runs for this level, after clearing the scene.</summary>
        public static void Level(string name, Action build) => builders[name] = build;

        /// <summary>The state that the animator plays.</summary>
        public static string State(Animator animator) => animator.state;

        /// <summary>A new world, as a new play session: the scene, prefabs, time, input, prefs and reports, and the scripts' statics back at their defaults.</summary>
        public static void Reset()
        {
            objects.Clear(); prefabs.Clear(); builders.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            Events.Clear(); PlayerPrefs.ints.Clear(); Input.held.Clear(); Input.axes.Clear(); Input.BeginFrame(); Input.BeginFrame();
            now = levelStart = fixedTime = 0; frame = 0; pendingLevel = null; LoadedLevel = "";
            Time.timeScale = 1; Time.deltaTime = 0; Advertisement.initialized = false; Random.rng = new System.Random(0);
            Physics2D.Reset();
            var scripts = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(n => n.Name == typeof(Host).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes()).Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.ContainsGenericParameters);
            foreach (Type t in scripts)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
    }
}
