using UnityEngine;

namespace Galrarel
{
    public static class Utility
    {
        public static T LoadFromResource<T>(string path) where T : Object
        {
            return Resources.Load<T>(path);
        }

        /// <summary>
        /// The folder name of this platform's bundles on the patch server and on disk.
        /// </summary>
        public static string GetRuntimePlatformName()
        {
#if UNITY_IOS
            return "iOS";
#else
            return "Android";
#endif
        }
    }
}
