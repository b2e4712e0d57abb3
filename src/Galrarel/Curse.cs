/*
 * Filters player names and chat messages against two word lists read from the Resources text
 * assets user_name and chat. Any input that contains a listed entry as a substring is rejected.
 * The static API goes through a lazily created singleton component that survives scene loads.
 * Initialize must run once before IsValidName or IsValidMessage so that the lists exist. When no
 * instance exists outside play mode, none is created, so the checks return false and Initialize
 * returns without loading.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Galrarel
{
    public class Curse : MonoBehaviour
    {
        private static Curse _inst = null;
        private static Curse inst
        {
            get
            {
                // AddComponent runs Awake at once, and Awake stores the new instance in _inst, so
                // the getter can return it on the same call.
                if (Application.isPlaying == true && _inst == null)
                {
                    var obj = new GameObject();
                    obj.name = "(singleton) curse";
                    obj.AddComponent<Curse>();
                }
                return _inst;
            }
        }

        private bool init = false;
        private List<string> m_names;
        private List<string> m_msgs;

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

        public static bool IsValidName(string name)
        {
            if (inst == null)
            {
                return false;
            }

            return inst.__IsValidName(name);
        }

        public static bool IsValidMessage(string msg)
        {
            if (inst == null)
            {
                return false;
            }

            return inst.__IsValidMessage(msg);
        }

        private void Awake()
        {
            _inst = this;
            DontDestroyOnLoad(this.gameObject);
        }

        private void __Initialize()
        {
            // init is set before loading, so a later Initialize call does not retry a missing
            // resource; that list stays empty and every input passes it.
            init = true;
            __InitializeName();
            __InitializeMessage();
        }

        private void __InitializeName()
        {
            m_names = new List<string>();

            TextAsset textAsset = Utility.LoadFromResource<TextAsset>("user_name");
            if (textAsset == null)
            {
                Debug.LogError("user_name 파일이 없습니다.");
                return;
            }

            // Line endings are normalized to \n before splitting, and lines are not trimmed, so an
            // entry made only of spaces is kept and would match any text containing a space.
            string[] array = textAsset.text.Replace("\r\n", "\n").Replace("\r", string.Empty).Split('\n');
            foreach(string s in array)
            {
                if (string.IsNullOrEmpty(s) == false)
                {
                    m_names.Add(s);
                }
            }
        }

        private void __InitializeMessage()
        {
            m_msgs = new List<string>();

            TextAsset textAsset = Utility.LoadFromResource<TextAsset>("chat");
            if (textAsset == null)
            {
                Debug.LogError("chat 파일이 없습니다.");
                return;
            }

            string[] array = textAsset.text.Replace("\r\n", "\n").Replace("\r", string.Empty).Split('\n');
            foreach (string s in array)
            {
                if (string.IsNullOrEmpty(s) == false)
                {
                    m_msgs.Add(s);
                }
            }
        }

        /// <summary>
        /// Matching uses the ordinal, case-sensitive string.Contains: with the entry "ab", the name
        /// "xaby" is rejected while "xAby" passes.
        /// </summary>
        private bool __IsValidName(string name)
        {
            foreach(string s in m_names)
            {
                if (name.Contains(s))
                {
                    return false;
                }
            }

            return true;
        }

        private bool __IsValidMessage(string msg)
        {
            foreach (string s in m_msgs)
            {
                if (msg.Contains(s))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
