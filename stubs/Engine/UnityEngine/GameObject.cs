// Stand-in for the Unity engine: GameObject (components, active state, lookup by name/tag, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool isAsset;      // a prefab loaded by Resources/AssetBundle: not in any scene, gets no messages
        internal bool dying;
        internal string ownScene;
        readonly Transform tr;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            ownScene = SceneManagement.SceneManager.ActiveSceneName;
            // Every object carries a RectTransform (a Transform), so UI code that asks for one finds it.
            tr = new RectTransform();
            tr.go = this;
            components.Add(tr);
            if (!asset) EngineLoop.objects.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy { get { return activeFlag && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        internal string sceneName
        {
            get { return tr.parent == null ? ownScene : tr.parent.gameObject.sceneName; }
            set { ownScene = value; }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            EngineLoop.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return tr;
            int before = components.Count;
            var c = AddRaw(componentType);
            var added = components.GetRange(before, components.Count - before);
            var made = new List<GameObject>();
            foreach (var a in added) Cloner.Fill(a, made);
            foreach (var child in made) foreach (var cc in child.components.ToArray()) EngineLoop.Refresh(cc);
            foreach (var a in added) EngineLoop.Refresh(a);
            return c;
        }

        // Adds the component (and those it requires) without running any message.
        internal Component AddRaw(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && !typeof(Transform).IsAssignableFrom(t) && GetComponent(t) == null) AddRaw(t);
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (!isAsset) EngineLoop.components.Add(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Gather(this, includeInactive, list);
            return list.ToArray();
        }
        static void Gather<T>(GameObject go, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components) if (c is T) into.Add((T)(object)c);
            foreach (var child in go.tr.Children()) Gather(child.gameObject, includeInactive, into);
        }
        public T GetComponentInParent<T>()
        {
            // The walk checks every ancestor whether it is active or not. Unity's parameterless
            // GetComponentInParent only returns components found on active GameObjects.
            for (var t = tr; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>
        /// Tags are compared as plain strings, so a tag that was never defined just gives false. In
        /// Unity, CompareTag with an undefined tag reports an error.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        // A name with '/' is a path from a root object; only active objects are found.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var go in EngineLoop.objects)
                    if (!go.destroyed && go.tr.parent == null && go.name == parts[0])
                    {
                        var t = parts.Length > 1 ? go.tr.Find(parts[1]) : go.tr;
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (var go in EngineLoop.objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that no object carries, defined or not, gives null here. Unity throws for a
            // tag that is not defined in the project.
            foreach (var go in EngineLoop.objects)
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var c in components.ToArray())
                {
                    if (!(c is MonoBehaviour)) continue;
                    for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        MethodInfo m = null;
                        foreach (var cand in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (cand.Name == methodName && cand.GetParameters().Length <= 1) { m = cand; break; }
                        if (m == null) continue;
                        received = true;
                        EngineLoop.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
                        break;
                    }
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
