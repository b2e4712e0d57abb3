using UnityEngine;

namespace Galrarel
{
    /// <summary>
    /// One T per game: made on first use on its own object kept across scene loads, and made again
    /// if that object was destroyed.
    /// </summary>
    public static class Singleton<T> where T : MonoBehaviour
    {
        static T m_instance;

        public static T Instance
        {
            get
            {
                if (m_instance == null)
                {
                    var go = new GameObject(string.Format("(singleton) {0}", typeof(T).Name));
                    Object.DontDestroyOnLoad(go);
                    m_instance = go.AddComponent<T>();
                }
                return m_instance;
            }
        }
    }
}
