// Stand-in for the Unity engine: WWW (a real HTTP GET, or a file:// read) and AssetBundle in this stand-in's plain format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<Task> inFlight = new List<Task>();

        readonly Task task;
        volatile bool done;
        byte[] data = new byte[0];
        string err;
        AssetBundle bundle;

        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                // "file:///" + an absolute path (as LocalPath.uri builds it) has four slashes; one is the path's own.
                string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                while (path.StartsWith("//")) path = path.Substring(1);
                if (File.Exists(path)) data = File.ReadAllBytes(path);
                else err = "Couldn't open file " + path;
                done = true;
                return;
            }
            task = Fetch(url);
            lock (inFlight) inFlight.Add(task);
        }

        async Task Fetch(string address)
        {
            try
            {
                using (var reply = await http.GetAsync(address).ConfigureAwait(false))
                {
                    data = await reply.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!reply.IsSuccessStatusCode) err = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
            }
            catch (Exception e) { err = e.Message; }
            done = true;
        }

        // Waits (real time, at most the given seconds) until one of the requests in flight ends, so game time
        // does not outrun the network.
        internal static void WaitForAny(float seconds)
        {
            Task[] tasks;
            lock (inFlight) { inFlight.RemoveAll(t => t.IsCompleted); tasks = inFlight.ToArray(); }
            if (tasks.Length > 0) Task.WaitAny(tasks, (int)(seconds * 1000));
        }

        public override bool keepWaiting { get { return !done; } }
        public bool isDone { get { return done; } }
        /// <summary>
        /// This is only 0 before the request ends and 1 after, while Unity's WWW reports the
        /// fraction downloaded so far.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public Texture2D texture
        {
            get { var t = new Texture2D(8, 8); t.LoadImage(bytes); return t; }
        }
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && done && err == null) bundle = AssetBundle.FromBytes(data, Path.GetFileName(new Uri(url).AbsolutePath));
                return bundle;
            }
        }

        /// <summary>
        /// This does nothing, so a request in flight keeps running, while Unity's Dispose aborts
        /// the download and frees its resources.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }

    public struct Hash128
    {
        readonly ulong u0, u1;
        public Hash128(ulong u0, ulong u1) { this.u0 = u0; this.u1 = u1; }
        public bool isValid { get { return u0 != 0 || u1 != 0; } }
        public static Hash128 Parse(string hashString)
        {
            string hex = new string((hashString ?? "").Where(Uri.IsHexDigit).ToArray()).PadRight(32, '0').Substring(0, 32);
            return new Hash128(Convert.ToUInt64(hex.Substring(0, 16), 16), Convert.ToUInt64(hex.Substring(16), 16));
        }
        public override string ToString() { return u0.ToString("x16") + u1.ToString("x16"); }
        public static bool operator ==(Hash128 a, Hash128 b) { return a.u0 == b.u0 && a.u1 == b.u1; }
        public static bool operator !=(Hash128 a, Hash128 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Hash128 && this == (Hash128)o; }
        public override int GetHashCode() { return u0.GetHashCode() ^ u1.GetHashCode(); }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get { return allAssets.Length > 0 ? allAssets[0] : null; } }
        public Object[] allAssets { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    // A bundle file lists its asset names, one a line; the manifest bundle lists "bundle name|hash" lines.
    public sealed class AssetBundle : Object
    {
        string[] lines = new string[0];
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static AssetBundle FromBytes(byte[] data, string name)
        {
            var text = Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
            var b = new AssetBundle { name = name };
            b.lines = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            return b;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var req = new AssetBundleCreateRequest();
            if (File.Exists(path)) req.assetBundle = FromBytes(File.ReadAllBytes(path), Path.GetFileName(path));
            else Debug.LogError("Unable to open archive file: " + path);
            // The request is complete before it is returned, while Unity's asynchronous bundle
            // load finishes on a later frame.
            req.Complete();
            return req;
        }

        string Match(string assetName)
        {
            foreach (var l in GetAllAssetNames())
                if (string.Equals(l, assetName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(l), assetName, StringComparison.OrdinalIgnoreCase))
                    return l;
            return null;
        }

        public string[] GetAllAssetNames() { return lines.Select(l => l.Split('|')[0]).ToArray(); }
        public bool Contains(string name) { return Match(name) != null; }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        /// <summary>
        /// Without a type this stub looks up a GameObject, while Unity's untyped overload uses
        /// Object as the type.
        /// </summary>
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(GameObject)); }
        public Object LoadAsset(string name, Type type)
        {
            if (type == typeof(AssetBundleManifest)) return new AssetBundleManifest(lines) { name = name };
            if (Match(name) == null) return null;
            Object o;
            string key = type.FullName + ":" + name;
            if (loaded.TryGetValue(key, out o)) return o;
            o = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? Resources.Prefab(name, type) : Cloner.NewAsset(type, name);
            loaded[key] = o;
            return o;
        }
        public Object[] LoadAssetWithSubAssets(string name) { var o = LoadAsset(name); return o == null ? new Object[0] : new[] { o }; }

        public AssetBundleRequest LoadAssetAsync(string name) { return Request(new[] { LoadAsset(name) }); }
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return Request(new Object[] { LoadAsset<T>(name) }); }
        public AssetBundleRequest LoadAllAssetsAsync() { return LoadAllAssetsAsync<GameObject>(); }
        public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object
        {
            return Request(GetAllAssetNames().Select(n => LoadAsset(Path.GetFileNameWithoutExtension(n), typeof(T))).ToArray());
        }
        /// <summary>
        /// Every asset request is complete before it is returned, while Unity's asynchronous asset
        /// loads finish on a later frame.
        /// </summary>
        static AssetBundleRequest Request(Object[] assets)
        {
            var r = new AssetBundleRequest { allAssets = assets.Where(a => a != null).ToArray() };
            r.Complete();
            return r;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in loaded.Values) EngineLoop.DestroyNow(o);
            destroyed = true;
        }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, Hash128> hashes = new Dictionary<string, Hash128>();
        readonly List<string> names = new List<string>();
        internal AssetBundleManifest(string[] lines)
        {
            foreach (var l in lines)
            {
                var parts = l.Split('|');
                names.Add(parts[0]);
                hashes[parts[0]] = Hash128.Parse(parts.Length > 1 ? parts[1] : "");
            }
        }
        public string[] GetAllAssetBundles() { return names.ToArray(); }
        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            Hash128 h;
            return hashes.TryGetValue(assetBundleName, out h) ? h : new Hash128();
        }
        /// <summary>
        /// This always returns an empty array, while Unity returns every bundle the named one
        /// depends on, directly or indirectly.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
    }
}
