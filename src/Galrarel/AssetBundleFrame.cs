/*
 * Holds a loaded AssetBundle with its name and a reference count; Remove lowers the count and
 * reports when it reaches zero, isRemoved checks whether remove_wait_time seconds have passed
 * since garbageTime, and Unload frees the bundle.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Timers;

namespace Galrarel
{
	class AssetBundleFrame
    {
        public string name;
        public AssetBundle bundle;
        public static int remove_wait_time = 10;

        public AssetBundleFrame(string name, AssetBundle bundle, int watcher = 1)
        {
            this.name = name;
            this.bundle = bundle;
            this.watcher = watcher;
        }
        int _watcher;

        internal int watcher
        {
            get { return _watcher; }
            set
            {
                // Skips the log when the count is unchanged.
                if (_watcher == value)
                {
                    return;
                }
                _watcher = value;
                Debug.LogFormat("[AssetBundleFrame] 에셋번들({0}) 참조 - {1}", name, _watcher);
            }
        }
        internal int garbageTime;

        public bool isRemoved
        {
            get
            {
                // For example, with garbageTime 100 this turns true at 110 seconds.
                return Time.realtimeSinceStartup - garbageTime >= remove_wait_time;
            }
        }


        internal bool Remove()
        {
            // Goes through the setter, so it logs; from 1 it leaves 0 and returns true.
            return --watcher <= 0;
        }
        internal void Unload()
        {
            // Passing false keeps objects already loaded from the bundle.
            bundle.Unload(false);
        }
        public static implicit operator AssetBundle(AssetBundleFrame frame)
        {
            return frame.bundle;
        }
    }


}
