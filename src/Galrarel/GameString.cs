/*
 * Loads localized key-to-text tables from Resources and serves lookups through a lazily created
 * singleton that survives scene loads. Initialize picks a language folder from ReefPrefs.language,
 * creates a fresh table and reads a fixed set of files into it. Until that has run, or when no
 * instance exists outside play mode, the Get methods return the key itself and HasString returns
 * false. The Has/Get helpers build keys of the form kind_type_no, so GetName("item", 3) looks up
 * "item_name_3".
 */
using UnityEngine;
using System.Collections.Generic;
using Base.Core;

namespace Galrarel
{
    public class GameString : MonoBehaviour
    {
        private static GameString _inst = null;
        private static GameString inst
        {
            get
            {
                if (Application.isPlaying == true && _inst == null)
                {
                    var obj = new GameObject();
                    obj.name = "(singleton) game string";
                    obj.AddComponent<GameString>();
                }
                return _inst;
            }
        }

        private bool init = false;
        private const string _path = "strings";
        private Dictionary<string, string> m_strings;

        public static void Initialize()
        {
            if (inst == null)
            {
                return;
            }

            if (inst.init == true)
            {
                return;
            }
            
            inst.__Initialize();
        }

        public static bool HasString(string key)
        {
            if (inst == null || inst.init == false)
            {
                return false;
            }
            return inst.__HasString(key);
        }

        public static string GetString(string key)
        {
            if (inst == null || inst.init == false)
            {
                return key;
            }
            return inst.__GetString(key);
        }

        /// <summary>
        /// Before Initialize this returns key, not defaultString; defaultString is used only when a
        /// loaded table lacks the key.
        /// </summary>
        public static string GetString(string key, string defaultString)
        {
            if (inst == null || inst.init == false)
            {
                return key;
            }
            return inst.__GetString(key, defaultString);
        }

        /// <summary>
        /// The stored text is a format template, and its {n} placeholders must be covered by args
        /// or string.Format throws FormatException.
        /// </summary>
        public static string GetStringFormat(string key, params object[] args)
        {
            if (inst == null || inst.init == false)
            {
                return key;
            }
            return inst.__GetStringFormat(key, args);
        }

        /// <summary>
        /// The name and desc helpers fill the _type part with "name" or "desc". The string
        /// overloads take no as text, so Get("char", "desc", "a1") builds "char_desc_a1".
        /// </summary>
        public static bool HasName(string kind, int no)
        {
            return HasString(kind, "name", no);
        }

        public static string GetName(string kind, int no)
        {
            return Get(kind, "name", no);
        }

        public static bool HasDesc(string kind, int no)
        {
            return HasString(kind, "desc", no);
        }

        public static string GetDesc(string kind, int no)
        {
            return Get(kind, "desc", no);
        }

        public static bool HasString(string kind, string _type, int no)
        {
            string key = string.Format("{0}_{1}_{2}", kind, _type, no);
            return HasString(key);
        }

        /// <summary>
        /// HasString is checked first, so a missing key comes back as the built key itself, without
        /// the warning __GetString would log.
        /// </summary>
        public static string Get(string kind, string _type, int no)
        {
            string key = string.Format("{0}_{1}_{2}", kind, _type, no);
            if (HasString(key))
            {
                return GetString(key);
            }
            return key;
        }

        public static string GetName(string kind, string no)
        {
            return Get(kind, "name", no);
        }

        public static string GetDesc(string kind, string no)
        {
            return Get(kind, "desc", no);
        }

        public static string Get(string kind, string _type, string no)
        {
            string key = string.Format("{0}_{1}_{2}", kind, _type, no);
            if (HasString(key))
            {
                return GetString(key);
            }
            return key;
        }

        private void Awake()
        {
            _inst = this;
            DontDestroyOnLoad(this.gameObject);
        }

        private bool __Initialize()
        {
            // init is set first, so Initialize runs once per session even if files fail to load.
            // Japanese selects the jp folder, and Korean and every other language fall back to kr.
            init = true;
            switch(ReefPrefs.language)
            {
                case SystemLanguage.Japanese:
                    return __Initialize("jp");
                case SystemLanguage.Korean:
                    return __Initialize("kr");
                default:
                    return __Initialize("kr");
            }
        }

        private bool __Initialize(string path)
        {
            // Starts from an empty dictionary, then reads label followed by 17 more kinds. Each
            // kind's path is <language>/<kind>, combined with the strings root by CombineUri.
            m_strings = new Dictionary<string, string>();

            __InitializeLabel(path);
            __Initialize(path, "world");
            __Initialize(path, "field");
            __Initialize(path, "area");
            __Initialize(path, "char");
            __Initialize(path, "item");
            __Initialize(path, "skill");
            __Initialize(path, "quest");
            __Initialize(path, "achieve");
            __Initialize(path, "option");
            __Initialize(path, "penalty");
            __Initialize(path, "relay_quest");
            __Initialize(path, "area_mission");
            __Initialize(path, "soulpiece");
            __Initialize(path, "expedition");
            __Initialize(path, "rune_set");
            __Initialize(path, "plvup");
            __Initialize(path, "beginnerquest");

            return true;
        }

        private bool __InitializeFile(string file)
        {
            // A missing file logs an error and returns false; the caller ignores that result and
            // goes on with the next kind.
            TextAsset textAsset = Utility.LoadFromResource<TextAsset>(_path.CombineUri(file));
            if (textAsset == null)
            {
                Debug.LogError("string 파일이 없습니다.");
                return false;
            }

            string[] array = textAsset.text.Replace("\r\n", "\n").Replace("\r", string.Empty).Split('\n');
            foreach (string s in array)
            {
                // Each trimmed line must split on | into exactly two parts: "item_name_3|Sword"
                // gives key item_name_3 and value Sword. A line with no | or with a | inside the
                // value is skipped. Trim touches only the line ends, so "key | val" stores the key
                // "key " with a trailing space.
                string[] line = s.Trim().Split('|');
                if (line.Length == 2)
                {
                    // The first file and line to define a key wins; later duplicates are logged
                    // and dropped.
                    if (m_strings.ContainsKey(line[0]) == false)
                    {
                        // Literal \n and \t sequences in the file become real newline and tab
                        // characters in the stored value.
                        m_strings.Add(line[0], line[1].Replace("\\n", "\n").Replace("\\t", "\t"));
                    }
                    else
                    {
                        Debug.LogErrorFormat("중복 게임 스트링({0})", line[0]);
                    }
                }
            }

            return true;
        }

        private bool __InitializeLabel(string file)
        {
            return __Initialize(file, "label");
        }

        private bool __InitializeForm(string file)
        {
            return __Initialize(file, "form");
        }

        private bool __InitializeMsg(string file)
        {
            return __Initialize(file, "msg");
        }

        private bool __InitializeError(string file)
        {
            return __Initialize(file, "error");
        }

        private bool __Initialize(string path, string kind)
        {
            path = string.Format("{0}/{1}", path, kind);
            return __InitializeFile(path);
        }

        private bool __HasString(string key)
        {
            return m_strings.ContainsKey(key);
        }

        /// <summary>
        /// A missing key logs a warning and returns the key, so untranslated text appears as its
        /// key.
        /// </summary>
        private string __GetString(string key)
        {
            if (m_strings.ContainsKey(key) == false)
            {
                Debug.LogWarningFormat("Invalid string({0})", key);
                return key;
            }

            return m_strings[key];
        }

        private string __GetString(string key, string defaultString)
        {
            if (m_strings.ContainsKey(key) == false)
            {
                Debug.LogWarningFormat("Invalid string({0})", key);
                return defaultString;
            }

            return m_strings[key];
        }

        private string __GetStringFormat(string key, params object[] args)
        {
            if (m_strings.ContainsKey(key) == false)
            {
                Debug.LogWarningFormat("Invalid string({0})", key);
                return key;
            }

            return string.Format(m_strings[key], args);
        }
    }
}
