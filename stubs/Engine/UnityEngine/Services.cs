// Stand-in for the Unity engine: Debug, Application, SystemInfo, PlayerPrefs, Screen, Input, JsonUtility, attributes and enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context object is ignored here, while Unity uses it to tie the message to that
        /// object in the Editor console.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(Format(format, args)); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(Format(format, args)); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(Format(format, args)); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }

        static string Format(string format, object[] args)
        {
            try { return string.Format(format, args); }
            catch (FormatException) { return format; }
        }
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, Unknown = 42 }

    public static class Application
    {
        /// <summary>
        /// Each process gets a fresh folder under the system temp path, so saved prefs, the device
        /// id and cache files do not carry over between runs. Unity's persistentDataPath, by
        /// contrast, stays the same for an app across launches.
        /// </summary>
        internal static string dataFolder = Path.Combine(Path.GetTempPath(), "engine-standin-" + Environment.ProcessId);

        public static string persistentDataPath { get { return dataFolder; } }
        public static string temporaryCachePath
        {
            get { var p = Path.Combine(dataFolder, "cache"); Directory.CreateDirectory(p); return p; }
        }
        public static string version { get; set; } = "1.0.0";
        public static string identifier { get; set; } = "com.example.game";
        /// <summary>
        /// This can be set here and defaults to Android, while Unity reports the platform it
        /// actually runs on and gives no setter.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isPlaying { get; internal set; }
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage { get; set; } = LanguageOf(CultureInfo.CurrentCulture);

        /// <summary>
        /// Only Korean and Japanese cultures are told apart, so any other culture, French or
        /// Chinese included, gives English, while Unity reports the device's own language.
        /// </summary>
        static SystemLanguage LanguageOf(CultureInfo c)
        {
            switch (c.TwoLetterISOLanguageName)
            {
                case "ko": return SystemLanguage.Korean;
                case "ja": return SystemLanguage.Japanese;
                default: return SystemLanguage.English;
            }
        }

        // Recorded for player/ and tests: the loop leaves when EngineLoop.quitRequested is set.
        public static void Quit() { EngineLoop.quitRequested = true; }
        /// <summary>
        /// Nothing is opened: the address is only added to EngineLoop.openedUrls, while Unity hands
        /// it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { EngineLoop.openedUrls.Add(url); }
    }

    public static class SystemInfo
    {
        static string idFolder, id;
        // One id per data folder, generated once and kept in a file there.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null && idFolder == Application.persistentDataPath) return id;
                idFolder = Application.persistentDataPath;
                Directory.CreateDirectory(idFolder);
                string file = Path.Combine(idFolder, "device-id");
                if (File.Exists(file)) id = File.ReadAllText(file).Trim();
                else { id = Guid.NewGuid().ToString("N"); File.WriteAllText(file, id); }
                return id;
            }
        }
        /// <summary>
        /// This is a fixed text, while Unity reports the device's model.
        /// </summary>
        public static string deviceModel { get { return "Engine stand-in"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    // Kept in PlayerPrefs.json under persistentDataPath; every change is written at once.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }
        internal static void ResetCache() { store = null; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
        static void Set<T>(Dictionary<string, T> d, string key, T value) { DeleteKey(key, false); d[key] = value; Save(); }
        static T Get<T>(Dictionary<string, T> d, string key, T defaultValue) { T v; return d.TryGetValue(key, out v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Set(Data.ints, key, value); }
        public static void SetFloat(string key, float value) { Set(Data.floats, key, value); }
        public static void SetString(string key, string value) { Set(Data.strings, key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(Data.ints, key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(Data.floats, key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(Data.strings, key, defaultValue); }
        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { DeleteKey(key, true); }
        static void DeleteKey(string key, bool save)
        {
            Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key);
            if (save) Save();
        }
        public static void DeleteAll() { store = new Store(); Save(); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// These stay at 720 by 1280 unless code sets them, while in Unity width and height are
        /// read-only and report the current screen or window size.
        /// </summary>
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public sealed class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRate { get; set; }
    }

    // Input that player/ or a test sets; keys and buttons released count for one frame.
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();
        public static int touchCount { get; set; }
        public static Vector3 mousePosition { get; set; }
        public static Gyroscope gyro { get; } = new Gyroscope();

        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return mouseButtonsUp.Contains(button); }

        internal static void EndFrame() { keysUp.Clear(); mouseButtonsUp.Clear(); }
        internal static void Reset()
        {
            EndFrame();
            touchCount = 0;
            mousePosition = Vector3.zero;
            gyro.enabled = false;
            gyro.rotationRate = Vector3.zero;
        }
    }

    // Unity's JSON writer: public and [SerializeField] fields of [Serializable] types; a Dictionary has none, so gives {}.
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var ms = new MemoryStream();
            var options = new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (var w = new Utf8JsonWriter(ms, options)) WriteObject(w, obj);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        // Base class fields first, each class's in declaration order.
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var list = new List<FieldInfo>();
            for (; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ValueType); t = t.BaseType)
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType)));
            return list;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsGenericType || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace == "UnityEngine";
        }

        static void WriteObject(Utf8JsonWriter w, object obj)
        {
            w.WriteStartObject();
            foreach (var f in Fields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t.IsPrimitive) w.WriteRawValue(Convert.ToString(v, CultureInfo.InvariantCulture));
            else if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", (Object)v == null ? 0 : ((Object)v).GetInstanceID());
                w.WriteEndObject();
            }
            else if (v is IList)
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                foreach (var e in (IList)v) WriteValue(w, e, et);
                w.WriteEndArray();
            }
            else if (t.IsArray || t.IsGenericType) { w.WriteStartArray(); w.WriteEndArray(); }
            else if (v == null) WriteObject(w, Activator.CreateInstance(t));
            else WriteObject(w, v);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }
}
