// Stand-in for the Unity engine: assets (Texture, Texture2D, Sprite, Material, AudioClip, Font, TextAsset, clips) and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        internal int w, h;
        public int width { get { return w; } set { w = value; } }
        public int height { get { return h; } set { h = value; } }
    }

    // Keeps the image bytes it was given; only a PNG header is read (for its size). Nothing is drawn.
    public sealed class Texture2D : Texture
    {
        byte[] data;
        internal Texture2D() { }
        public Texture2D(int width, int height) { w = width; h = height; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        public bool LoadImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 4) return false;
            bool png = bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == (byte)'P' && bytes[2] == (byte)'N' && bytes[3] == (byte)'G';
            bool jpg = bytes[0] == 0xFF && bytes[1] == 0xD8;
            // Only the PNG and JPEG signatures are checked and the rest of the bytes are not
            // decoded, so corrupt data is still accepted.
            if (!png && !jpg) return false;
            data = bytes;
            // A JPEG leaves the width and height as they were, while Unity resizes the texture to
            // the loaded image's size whatever its format.
            if (png) { w = BigEndian(bytes, 16); h = BigEndian(bytes, 20); }
            return true;
        }
        static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }

        // The loaded bytes, or a transparent PNG of the texture's size.
        public byte[] EncodeToPNG()
        {
            // The loaded bytes come back unchanged, and as the same array, even when they are a
            // JPEG; Unity re-encodes the pixels as PNG.
            if (data != null) return data;
            // A size of zero is raised to 1, so a texture made as 0 by 0 still encodes as a 1 by 1
            // image.
            int width = Math.Max(w, 1), height = Math.Max(h, 1);
            var raw = new byte[height * (1 + width * 4)];
            var z = new MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) zs.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new byte[13];
            PutInt(ihdr, 0, width); PutInt(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void PutInt(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] body)
        {
            var head = new byte[8];
            PutInt(head, 0, body.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            uint crc = 0xFFFFFFFF;
            foreach (var part in new[] { Encoding.ASCII.GetBytes(type), body })
                foreach (var b in part)
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            var tail = new byte[4];
            PutInt(tail, 0, (int)~crc);
            s.Write(head, 0, 8); s.Write(body, 0, body.Length); s.Write(tail, 0, 4);
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        internal Sprite() { texture = new Texture2D(0, 0); pixelsPerUnit = 100f; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture == null ? "" : texture.name };
        }
    }

    public class Material : Object
    {
        public Material(Material source) { if (source != null) name = source.name; }
        internal Material() { }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
        internal AudioClip() { }
    }

    public sealed class Font : Object
    {
        internal Font() { }
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text
        {
            get
            {
                // Like Unity, a UTF-8 byte order mark is not part of the text.
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    // Loads from the folder set by EngineLoop.Setup: text and ScriptableObjects from files, everything else blank.
    public static class Resources
    {
        internal static string root;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        // A new engine is a new process: the settings assets the game keeps in statics are gone too (== null), so they load again.
        internal static void ClearCache()
        {
            foreach (var o in cache.Values) if (o is ScriptableObject) o.destroyed = true;
            cache.Clear();
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            Object found;
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out found) && found != null) return found;
            string assetName = Path.GetFileName(path);
            Object made = null;
            if (typeof(TextAsset).IsAssignableFrom(type))
            {
                string file = FindFile(path);
                if (file != null) made = new TextAsset(File.ReadAllBytes(file)) { name = assetName };
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = FindFile(path);
                if (file != null) made = FromJson(type, File.ReadAllText(file), assetName);
            }
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) made = Prefab(assetName, type);
            else if (!type.IsAbstract && type != typeof(Object)) made = Cloner.NewAsset(type, assetName);
            if (made != null) cache[key] = made;
            return made;
        }

        // A blank prefab: an object not in any scene, carrying the type asked for, its parts as its description in the
        // Resources folder gives them (Cloner.Describe), its other references filled.
        internal static Object Prefab(string name, Type type)
        {
            var go = new GameObject(name, true);
            if (type == typeof(GameObject)) return go;
            var c = go.AddRaw(type);
            string description = root == null ? null : Path.Combine(root, name + ".json");
            if (description != null && File.Exists(description))
                using (var doc = JsonDocument.Parse(File.ReadAllText(description))) Cloner.Describe((Component)c, doc.RootElement, new List<GameObject>());
            foreach (var a in go.components.ToArray()) Cloner.Fill(a, new List<GameObject>());
            return c;
        }

        static string FindFile(string path)
        {
            if (root == null) return null;
            string full = Path.Combine(root, path);
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, stem + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta")) return f;
            return null;
        }

        // The object's serialized fields (public, or private with [SerializeField]) are read from the JSON by name.
        static Object FromJson(Type type, string json, string name)
        {
            var o = Cloner.NewAsset(type, name);
            var options = new JsonSerializerOptions { IncludeFields = true };
            options.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter());
            using (var doc = JsonDocument.Parse(json))
                foreach (var f in Cloner.SerializedFields(type))
                {
                    JsonElement e;
                    if (doc.RootElement.TryGetProperty(f.Name, out e))
                        f.SetValue(o, JsonSerializer.Deserialize(e.GetRawText(), f.FieldType, options));
                }
            Cloner.Fill(o, new List<GameObject>());
            return o;
        }

        /// <summary>
        /// Nothing is freed, and the operation is already done when it is returned; in Unity the
        /// unload runs over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }
}
