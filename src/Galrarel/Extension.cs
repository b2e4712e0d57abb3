using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Galrarel
{
    /// <summary>
    /// Helpers used all over the game: readers for the server's JSON tables, the request query
    /// string, path joining and a few GameObject/Transform lookups.
    /// </summary>
    public static class Extension
    {
        #region json

        // MiniJSON hands numbers on as long or double, but the server writes every scalar as a
        // string, so the readers take both. A missing key gives the type's default; with log set
        // the miss is written to the console.
        static object GetValue(Dictionary<string, object> json, string key, bool log)
        {
            object value;
            if (json == null || !json.TryGetValue(key, out value))
            {
                if (log)
                {
                    Debug.LogWarningFormat("json key not found({0})", key);
                }
                return null;
            }
            return value;
        }

        public static int GetInt(this Dictionary<string, object> json, string key, bool log = false)
        {
            object value = GetValue(json, key, log);
            if (value == null || value is string && ((string)value).Length == 0)
            {
                return 0;
            }
            if (value is string)
            {
                int i;
                if (int.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                {
                    return i;
                }
                // "3.0" or a number past int range: read as a number, then cut to int.
                return (int)double.Parse((string)value, CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? 1 : 0;
            }
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(this Dictionary<string, object> json, string key, bool log = false)
        {
            object value = GetValue(json, key, log);
            if (value == null || value is string && ((string)value).Length == 0)
            {
                return 0f;
            }
            if (value is string)
            {
                return float.Parse((string)value, CultureInfo.InvariantCulture);
            }
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        public static string GetString(this Dictionary<string, object> json, string key, bool log = false)
        {
            object value = GetValue(json, key, log);
            if (value == null)
            {
                return string.Empty;
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static List<object> GetList(this Dictionary<string, object> json, string key, bool log = true)
        {
            return GetValue(json, key, log) as List<object>;
        }

        public static Dictionary<string, object> GetTable(this Dictionary<string, object> json, string key, bool log = true)
        {
            return GetValue(json, key, log) as Dictionary<string, object>;
        }

        #endregion json

        #region uri

        static string Escape(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return Uri.EscapeDataString(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Starts the query string: "target?key=value".
        /// </summary>
        public static string SetParam(this string target, string key, object value)
        {
            return string.Format("{0}?{1}={2}", target, key, Escape(value));
        }

        /// <summary>
        /// Adds one more pair: "uri&key=value".
        /// </summary>
        public static string AddParam(this string uri, string key, object value)
        {
            return string.Format("{0}&{1}={2}", uri, key, Escape(value));
        }

        /// <summary>
        /// Joins two path or uri parts with exactly one '/' between them.
        /// </summary>
        public static string CombineUri(this string a, string b)
        {
            if (string.IsNullOrEmpty(a))
            {
                return b;
            }
            if (string.IsNullOrEmpty(b))
            {
                return a;
            }
            return a.TrimEnd('/') + "/" + b.TrimStart('/');
        }

        #endregion uri

        #region object

        /// <summary>
        /// Finds a descendant by name, depth first; null when there is none.
        /// </summary>
        public static Transform FindName(this Transform t, string name)
        {
            if (t == null)
            {
                return null;
            }
            for (int i = 0; i < t.childCount; ++i)
            {
                Transform child = t.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = child.FindName(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static void SetLayer(this GameObject go, string layerName, bool recursive = true)
        {
            int layer = LayerMask.NameToLayer(layerName);
            if (layer < 0)
            {
                Debug.LogWarningFormat("unknown layer({0})", layerName);
                return;
            }
            go.SetLayer(layer, recursive);
        }

        public static void SetLayer(this GameObject go, int layer, bool recursive = true)
        {
            if (go == null)
            {
                return;
            }
            go.layer = layer;
            if (!recursive)
            {
                return;
            }
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; ++i)
            {
                t.GetChild(i).gameObject.SetLayer(layer, true);
            }
        }

        #endregion object

        #region battle

        /// <summary>
        /// 1 when the attacker's element beats the defender's (water over fire, fire over wood,
        /// wood over water), -1 the other way round, else 0.
        /// </summary>
        public static float GetEleAdvantage(Element attacker, Element defender)
        {
            if (Beats(attacker, defender))
            {
                return 1f;
            }
            if (Beats(defender, attacker))
            {
                return -1f;
            }
            return 0f;
        }

        static bool Beats(Element a, Element b)
        {
            return (a == Element.WATER && b == Element.FIRE)
                || (a == Element.FIRE && b == Element.WOOD)
                || (a == Element.WOOD && b == Element.WATER);
        }

        /// <summary>
        /// Bundles built for the device carry shaders the editor cannot draw, so each renderer under
        /// the object (its children too with recursive) finds its shaders again by name. The engine
        /// stand-in draws nothing and holds no renderers, so there is nothing to find here.
        /// </summary>
        public static void FixShader(MonoBehaviour target, bool recursive)
        {
        }

        #endregion battle
    }
}
