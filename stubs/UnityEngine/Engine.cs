// Stand-in for the Unity engine: the frame loop and settings that the host and the tests drive (not Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        internal static int hold, frame;
        internal static double time;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static HashSet<int> buttons = new HashSet<int>(), released = new HashSet<int>(), held = new HashSet<int>(),
            nextButtons = new HashSet<int>(), nextReleased = new HashSet<int>();
        static bool quitSent;

        public static string DataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "ParkingGame");
        public static SystemLanguage SystemLanguage =
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string path, Action build) => scenes[path] = build;
        public static void HoldKey(KeyCode key) => nextKeys.Add(key);
        // A mouse button goes down on the next frame and stays held until it is released.
        public static void HoldMouseButton(int button) => nextButtons.Add(button);
        public static void ReleaseMouseButton(int button) => nextReleased.Add(button);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !QuitRequested; i--) Frame();
        }

        public static void Frame()
        {
            if (pendingScene != null) LoadScene();
            frame++;
            // Every frame lasts exactly 1/60 s of unscaled time, unlike Unity, where frame times
            // vary.
            Time.unscaledDeltaTime = 1f / 60;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            (keys, nextKeys) = (nextKeys, keys);
            (buttons, released) = (new HashSet<int>(nextButtons.Except(held)), new HashSet<int>(nextReleased.Intersect(held)));
            held.UnionWith(buttons);
            held.ExceptWith(released);
            nextButtons.Clear();
            nextReleased.Clear();
            for (var todo = Unstarted(); todo.Length > 0; todo = Unstarted())
                foreach (var b in todo)
                    if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs exactly once a frame while timeScale is above zero; Unity runs it
            // on its own fixed timestep, which can be zero or several times a frame.
            if (Time.timeScale > 0) Each("FixedUpdate");
            Each("Update");
            Resume(false);
            foreach (var i in invokes.ToArray())
            {
                if (i.owner == null) invokes.Remove(i);
                else if (Due(i.due)) { i.due += i.rate; Send(i.owner, i.method); }
            }
            DG.Tweening.DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
            Each("LateUpdate");
            Resume(true);
            foreach (var d in doomed.ToArray())
                if (Due(d.due)) { doomed.Remove(d); Kill(d.obj); }
            keys.Clear();
            if (QuitRequested && !quitSent)
            {
                quitSent = true;
                foreach (var b in Behaviours()) if (b.live) Send(b, "OnApplicationQuit");
            }
        }

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            pendingScene = null;
            keys.Clear(); nextKeys.Clear(); buttons.Clear(); nextButtons.Clear(); released.Clear(); held.Clear(); nextReleased.Clear();
            Time.timeScale = 1;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            time = 0;
            frame = hold = 0;
            QuitRequested = quitSent = false;
            DG.Tweening.DOTween.Clear();
        }

        static bool Due(double t) => time + 1e-5 >= t;

        static void LoadScene()
        {
            string path = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(path, out var build)) { Debug.LogError("Scene '" + path + "' couldn't be loaded"); return; }
            Console.WriteLine("Scene " + path);
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) Kill(g);
            build();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
            => objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
        static MonoBehaviour[] Unstarted() => Behaviours().Where(b => b.live && !b.started).ToArray();

        static void Each(string message)
        {
            foreach (var b in Behaviours())
                if (b.live && b.started) Send(b, message);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in routines.ToArray())
            {
                if (c.owner == null) { routines.Remove(c); continue; }
                // Only WaitForSeconds and WaitForEndOfFrame are waited on; any other yielded
                // value, a nested Coroutine too, resumes on the next frame, while Unity would wait
                // for that coroutine to finish.
                bool ready = c.wait is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && c.frame < frame && (!(c.wait is WaitForSeconds) || Due(c.until));
                if (ready && routines.Contains(c)) Step(c);
            }
        }

        internal static void Step(Coroutine c)
        {
            routines.Remove(c);
            try { if (!c.body.MoveNext()) return; }
            catch (Exception e) { Console.WriteLine(e); return; }
            c.wait = c.body.Current;
            c.frame = frame;
            if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
            routines.Add(c);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && !t.IsAssignableFrom(typeof(MonoBehaviour)); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        static void Send(Behaviour b, string message)
        {
            var m = FindMethod(b.GetType(), message);
            if (m != null) Call(b, m, null);
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(target, args) is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        internal static void Refresh(GameObject g)
        {
            if (hold > 0 || g.destroyed) return;
            foreach (var b in g.components.OfType<Behaviour>().ToArray()) Sync(b);
            foreach (Transform t in g.transform) Refresh(t.gameObject);
        }

        internal static void Sync(Behaviour b)
        {
            if (hold > 0 || b.destroyed) return;
            bool on = b.go.activeInHierarchy;
            if (on && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
            bool want = on && b.enabled && !b.destroyed;
            if (want != b.live) { b.live = want; Send(b, want ? "OnEnable" : "OnDisable"); }
            if (!on) routines.RemoveAll(r => r.owner == b);
        }

        internal static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var c in g.components.ToArray()) Unhook(c);
                foreach (Transform t in g.transform) Kill(t.gameObject);
                g.transform._parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                Unhook(c);
                c.go.components.Remove(c);
            }
            o.destroyed = true;
        }

        static void Unhook(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.live) { b.live = false; Send(b, "OnDisable"); }
                if (b.awoken) Send(b, "OnDestroy");
                routines.RemoveAll(r => r.owner == b);
            }
            c.destroyed = true;
        }
    }
}
