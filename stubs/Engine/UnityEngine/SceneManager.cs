// Stand-in for the Unity engine: UnityEngine.SceneManagement (scene table registered by player/ or tests, loading and
// unloading), and the using-only namespaces UnityEngine.Rendering and UnityEngine.Networking.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Rendering { internal static class Placeholder { } }
namespace UnityEngine.Networking { internal static class Placeholder { } }

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string sceneName;
        public string name { get { return sceneName; } }
        public int buildIndex { get { return SceneManager.buildList.IndexOf(sceneName); } }
        public bool isLoaded { get { return SceneManager.loaded.Contains(sceneName); } }
        public bool IsValid() { return sceneName != null; }
        public static bool operator ==(Scene a, Scene b) { return a.sceneName == b.sceneName; }
        public static bool operator !=(Scene a, Scene b) { return !(a == b); }
        public override bool Equals(object o) { return o is Scene && this == (Scene)o; }
        public override int GetHashCode() { return sceneName == null ? 0 : sceneName.GetHashCode(); }
    }

    // A scene is the list of game component types it holds (each on its own object named as the type), plus the
    // links between them and the object names, tags and field values that the scene data would hold. A name with no entry loads empty.
    public static class SceneManager
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        internal static readonly List<string> buildList = new List<string>();
        internal static readonly List<string> loaded = new List<string>();
        static readonly Dictionary<string, Type[]> table = new Dictionary<string, Type[]>();
        static readonly Dictionary<string, List<Action<List<GameObject>>>> links = new Dictionary<string, List<Action<List<GameObject>>>>();
        static readonly List<KeyValuePair<AsyncOperation, Action>> pending = new List<KeyValuePair<AsyncOperation, Action>>();
        static string active;

        internal static string ActiveSceneName { get { return active ?? ""; } }

        public static void Register(string sceneName, params Type[] componentTypes)
        {
            if (!buildList.Contains(sceneName)) buildList.Add(sceneName);
            table[sceneName] = componentTypes;
            links.Remove(sceneName);
        }

        // Sets holder's field (a GameObject or component field) to the scene's object holding target.
        public static void Link(string sceneName, Type holder, string fieldName, Type target)
        {
            List<Action<List<GameObject>>> list;
            if (!links.TryGetValue(sceneName, out list)) links[sceneName] = list = new List<Action<List<GameObject>>>();
            list.Add(made =>
            {
                Component h = null, t = null;
                foreach (var go in made) { h = h ?? go.GetComponent(holder); t = t ?? go.GetComponent(target); }
                if (h == null || t == null) return;
                var f = holder.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                f.SetValue(h, f.FieldType == typeof(GameObject) ? (object)t.gameObject : t);
            });
        }

        // Sets a field of the scene's object holding holder to a value the scene data gives it (a number, text, list).
        public static void Value(string sceneName, Type holder, string fieldName, object value)
        {
            List<Action<List<GameObject>>> list;
            if (!links.TryGetValue(sceneName, out list)) links[sceneName] = list = new List<Action<List<GameObject>>>();
            list.Add(made =>
            {
                foreach (var go in made)
                {
                    var h = go.GetComponent(holder);
                    if (h == null) continue;
                    var f = holder.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    f.SetValue(h, value is string[] && f.FieldType != typeof(string[]) ? Activator.CreateInstance(f.FieldType, value) : value);
                    return;
                }
            });
        }

        // Names (and tags, unless null) the scene's object holding holder, where the code finds it by name or tag.
        public static void Name(string sceneName, Type holder, string objectName, string tag)
        {
            List<Action<List<GameObject>>> list;
            if (!links.TryGetValue(sceneName, out list)) links[sceneName] = list = new List<Action<List<GameObject>>>();
            list.Add(made =>
            {
                foreach (var go in made)
                    if (go.GetComponent(holder) != null) { go.name = objectName; if (tag != null) go.tag = tag; return; }
            });
        }

        // Gives the scene's object holding holder the parts its data holds, described as a prefab's are (Cloner.Describe).
        public static void Describe(string sceneName, Type holder, string json)
        {
            Arrange(sceneName, made =>
            {
                foreach (var go in made.ToArray())
                {
                    var h = go.GetComponent(holder);
                    if (h == null) continue;
                    using (var doc = System.Text.Json.JsonDocument.Parse(json)) Cloner.Describe(h, doc.RootElement, made);
                    return;
                }
            });
        }

        // Runs build on the scene's new objects before they wake, where the host puts what a scene's data would hold
        // (children, prefab references) that a class list cannot say.
        public static void Arrange(string sceneName, Action<List<GameObject>> build)
        {
            List<Action<List<GameObject>>> list;
            if (!links.TryGetValue(sceneName, out list)) links[sceneName] = list = new List<Action<List<GameObject>>>();
            list.Add(build);
        }

        public static Scene GetActiveScene() { return new Scene { sceneName = ActiveSceneName }; }
        public static Scene GetSceneByName(string name) { return new Scene { sceneName = loaded.Contains(name) ? name : null }; }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            active = scene.name;
            return true;
        }

        // Loads happen at the start of the next frame, as in Unity.
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(buildList[sceneBuildIndex]); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Add(new KeyValuePair<AsyncOperation, Action>(op, () => Load(sceneName, mode)));
            return op;
        }

        public static bool UnloadScene(string sceneName)
        {
            if (!loaded.Contains(sceneName)) return false;
            Unload(sceneName);
            return true;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            if (!loaded.Contains(sceneName)) return null;
            var op = new AsyncOperation();
            pending.Add(new KeyValuePair<AsyncOperation, Action>(op, () => Unload(sceneName)));
            return op;
        }

        // Runs the loads queued before this frame in order; one whose allowSceneActivation is false holds back the rest.
        internal static void ProcessPending()
        {
            for (int n = pending.Count; n > 0 && pending.Count > 0 && pending[0].Key.allowSceneActivation; n--)
            {
                var p = pending[0];
                pending.RemoveAt(0);
                p.Value();
                p.Key.Complete();
            }
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (!buildList.Contains(sceneName)) buildList.Add(sceneName);
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in EngineLoop.objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && go.sceneName != DontDestroyScene) EngineLoop.DestroyNow(go);
                loaded.Clear();
                EngineLoop.Prune();
            }
            loaded.Add(sceneName);
            if (mode == LoadSceneMode.Single || active == null) active = sceneName;
            Type[] types;
            var made = new List<GameObject>();
            if (table.TryGetValue(sceneName, out types))
                foreach (var t in types)
                {
                    var go = new GameObject(t.Name) { sceneName = sceneName };
                    go.AddRaw(t);
                    made.Add(go);
                }
            List<Action<List<GameObject>>> l;
            if (links.TryGetValue(sceneName, out l)) foreach (var link in l) link(made);
            Cloner.Awaken(made);
        }

        static void Unload(string sceneName)
        {
            foreach (var go in EngineLoop.objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && go.sceneName == sceneName) EngineLoop.DestroyNow(go);
            loaded.Remove(sceneName);
            if (active == sceneName) active = loaded.Count > 0 ? loaded[0] : null;
            EngineLoop.Prune();
        }

        internal static void ResetState()
        {
            loaded.Clear();
            pending.Clear();
            active = null;
        }
    }
}
