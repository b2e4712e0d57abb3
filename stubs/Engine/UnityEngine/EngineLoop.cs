// Stand-in for the Unity engine: the player loop (messages, frames, deferred destroy), coroutines, yield instructions and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Driven by player/ and tests: each Step() is one frame of fixed length (frameTime), not the wall clock.
    public static class EngineLoop
    {
        public static float frameTime = 1f / 30f;
        public static bool quitRequested;
        public static readonly List<string> openedUrls = new List<string>();
        public static readonly List<Exception> exceptions = new List<Exception>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static bool quitSent;

        // Points the engine at the data folder (persistentDataPath, PlayerPrefs) and the Resources folder; from here
        // on the engine counts as playing.
        public static void Setup(string dataPath, string resourcesPath)
        {
            Application.isPlaying = true;
            System.IO.Directory.CreateDirectory(dataPath);
            Application.dataFolder = dataPath;
            Resources.root = resourcesPath;
            PlayerPrefs.ResetCache();
        }

        public static void Step()
        {
            Application.isPlaying = true;
            Time.BeginFrame(frameTime);
            WWW.WaitForAny(frameTime);
            SceneManagement.SceneManager.ProcessPending();
            var snap = components.ToArray();
            foreach (var c in snap)
                if (c is MonoBehaviour && c.enabledState && !c.started && !c.destroyed)
                {
                    c.started = true;
                    var routine = Send(c, "Start") as IEnumerator;
                    if (routine != null && !c.destroyed) ((MonoBehaviour)c).StartCoroutine(routine);
                }
            // FixedUpdate runs exactly once per Step here, and Time.fixedDeltaTime below only
            // returns frameTime and has no setter. Unity runs FixedUpdate zero or more times per
            // frame, on its own settable fixed step.
            Call(snap, "FixedUpdate");
            Call(snap, "Update");
            Call(snap, "LateUpdate");
            // Coroutines that yielded null, a WaitForSeconds, an AsyncOperation or another
            // Coroutine resume here, after LateUpdate. Unity resumes these after Update and before
            // LateUpdate, so in this stub a LateUpdate runs ahead of the same frame's coroutine
            // steps.
            Coroutines.Tick(false);
            Coroutines.Tick(true);
            Input.EndFrame();
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            if (quitRequested && !quitSent)
            {
                quitSent = true;
                foreach (var c in components.ToArray()) if (c.awoken && !c.destroyed) Send(c, "OnApplicationQuit");
            }
            Prune();
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }

        // Runs frames until done() holds; sleeps ~1 ms a frame so replies from real sockets can arrive.
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Step();
                System.Threading.Thread.Sleep(1);
            }
            return done();
        }

        // Sends OnApplicationPause(paused) to every live component, as a device pause/resume would.
        public static void Pause(bool paused)
        {
            foreach (var c in components.ToArray()) if (c.awoken && !c.destroyed) Send(c, "OnApplicationPause", paused);
        }

        // For tests: destroys every object (also DontDestroyOnLoad ones) and clears time, coroutines, scenes, prefs and flags.
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            Coroutines.Clear();
            Time.Reset();
            SceneManagement.SceneManager.ResetState();
            PlayerPrefs.ResetCache();
            Resources.ClearCache();
            Input.Reset();
            quitRequested = quitSent = false;
            openedUrls.Clear();
            exceptions.Clear();
            Application.isPlaying = false;
        }

        static void Call(Component[] snap, string message)
        {
            foreach (var c in snap) if (c.enabledState && c.started && !c.destroyed) Send(c, message);
        }

        internal static void Prune()
        {
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        // The most-derived method of that name (any access) taking no argument (or one bool for OnApplicationPause).
        static MethodInfo FindMessage(Type type, string name)
        {
            Dictionary<string, MethodInfo> table;
            if (!messages.TryGetValue(type, out table)) messages[type] = table = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (table.TryGetValue(name, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var ps = m.GetParameters();
                    if (m.Name == name && (ps.Length == 0 || (ps.Length == 1 && ps[0].ParameterType == typeof(bool) && name == "OnApplicationPause"))) { found = m; break; }
                }
            table[name] = found;
            return found;
        }

        internal static object Send(Component c, string message, object arg = null)
        {
            var m = FindMessage(c.GetType(), message);
            if (m == null) return null;
            return Invoke(c, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
        }

        // Like Unity, an exception in a script is logged and the loop goes on.
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); return null; }
        }

        internal static void Fail(Exception e)
        {
            exceptions.Add(e);
            Debug.LogException(e);
        }

        // Brings a component's Awake/OnEnable/OnDisable in line with its object's active state and its enabled flag.
        internal static void Refresh(Component c)
        {
            var go = c.go;
            if (c.destroyed || c.dying || (object)go == null || go.isAsset || go.dying) return;
            if (!go.activeInHierarchy)
            {
                if (c.enabledState) { c.enabledState = false; Send(c, "OnDisable"); }
                var mb = c as MonoBehaviour;
                if ((object)mb != null) Coroutines.Stop(mb, null);
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.destroyed || go.dying || !go.activeInHierarchy) return;
            }
            var b = c as Behaviour;
            bool want = (object)b == null || b.enabledFlag;
            if (want && !c.enabledState) { c.enabledState = true; Send(c, "OnEnable"); }
            else if (!want && c.enabledState) { c.enabledState = false; Send(c, "OnDisable"); }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.isAsset) return;
            foreach (var c in go.components.ToArray()) Refresh(c);
            foreach (var t in go.transform.Children().ToArray()) RefreshTree(t.gameObject);
        }

        internal static void ChildrenChanged(GameObject go)
        {
            if (go.dying || go.isAsset || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) if (c.awoken && !c.destroyed) Send(c, "OnTransformChildrenChanged");
        }

        internal static Component FindComponent(Type type, bool includeInactive, Component exclude)
        {
            foreach (var c in components)
                if (!c.destroyed && !c.go.dying && c != exclude && type.IsInstanceOfType(c) && (includeInactive || c.go.activeInHierarchy))
                    return c;
            return null;
        }

        internal static void QueueDestroy(Object o) { if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var go = o as GameObject;
            var comp = o as Component;
            if ((object)go != null) DestroyObject(go);
            else if ((object)comp != null)
            {
                if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                if (comp.dying) return;
                comp.dying = true;   // keeps OnDisable/OnDestroy from re-entering Refresh
                if (comp.enabledState) { comp.enabledState = false; Send(comp, "OnDisable"); }
                if (comp.awoken) Send(comp, "OnDestroy");
                Finish(comp);
                comp.go.components.Remove(comp);
            }
            else o.destroyed = true;
        }

        static void DestroyObject(GameObject go)
        {
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (var g in all) g.dying = true;
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                    if (c.enabledState) { c.enabledState = false; Send(c, "OnDisable"); }
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                    if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
            foreach (var g in all)
            {
                foreach (var c in g.components) Finish(c);
                g.destroyed = true;
            }
            var parent = go.transform.parent;
            go.transform.Attach(null);
            if (parent != null) ChildrenChanged(parent.gameObject);
        }

        static void Finish(Component c)
        {
            c.destroyed = true;
            var mb = c as MonoBehaviour;
            if ((object)mb != null) Coroutines.Stop(mb, null);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var t in go.transform.Children()) Collect(t.gameObject, into);
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        static bool inEndOfFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            running.Add(c);
            Run(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in running)
                if (ReferenceEquals(c.owner, owner) && (routine == null || c.root == routine)) c.done = true;
        }

        internal static void Clear()
        {
            foreach (var c in running) c.done = true;
            running.Clear();
        }

        internal static void Tick(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            foreach (var c in running.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (Ready(c, endOfFrame)) Run(c);
            }
            inEndOfFrame = false;
            running.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.wait is WaitForEndOfFrame) return endOfFrame && Time.frameCount >= c.readyFrame;
            if (endOfFrame || Time.frameCount < c.readyFrame) return false;
            if (c.wait is WaitForSeconds) return Time.time >= c.resumeAt;
            var op = c.wait as AsyncOperation;
            if (op != null) return op.isDone;
            var co = c.wait as Coroutine;
            if (co != null) return co.done;
            return true;
        }

        // Advances until the routine yields something to wait for; a yielded IEnumerator (also a
        // CustomYieldInstruction or WWW) runs nested, its MoveNext polled each frame until it ends.
        static void Run(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { EngineLoop.Fail(e); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; return; }
                    continue;
                }
                object y = top.Current;
                var nested = y as IEnumerator;
                if (nested != null) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.readyFrame = Time.frameCount + (y is WaitForEndOfFrame && !inEndOfFrame ? 0 : 1);
                var w = y as WaitForSeconds;
                if (w != null) c.resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int readyFrame;
        internal float resumeAt;
        internal bool done;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool done;
        public bool isDone { get { return done; } }
        /// <summary>
        /// progress stays at 0.9 until Complete is called and then jumps to 1, with no steps
        /// between. In Unity it rises from 0 as loading proceeds.
        /// </summary>
        public float progress { get { return done ? 1f : 0.9f; } }
        public bool allowSceneActivation = true;
        internal void Complete() { done = true; }
    }

    public static class Time
    {
        static float scale = 1f;
        public static float timeScale
        {
            get { return scale; }
            set { if (value < 0) throw new ArgumentException("Time.timeScale can't be negative"); scale = value; }
        }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get { return EngineLoop.frameTime; } }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This is the summed fixed steps, so it only moves when Step runs and ignores real elapsed
        /// time. In Unity, realtimeSinceStartup follows the real clock, even within a frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }

        static Time() { Reset(); }
        internal static void BeginFrame(float step)
        {
            frameCount++;
            // Every frame lasts exactly frameTime, so unscaledDeltaTime is constant and deltaTime
            // is frameTime times timeScale. For example, at the default 1/30 and a timeScale of
            // 0.5, each Step adds 1/60 to time and 1/30 to unscaledTime. Unity measures the real
            // length of each frame.
            unscaledDeltaTime = step;
            deltaTime = step * scale;
            time += deltaTime;
            unscaledTime += step;
        }
        internal static void Reset()
        {
            scale = 1f;
            frameCount = 0;
            time = unscaledTime = 0f;
            unscaledDeltaTime = EngineLoop.frameTime;
            deltaTime = EngineLoop.frameTime;
        }
    }
}
