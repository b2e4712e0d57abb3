/*
 * Abstract base whose uri constructor hands the uri to the subclass's __Load during construction,
 * while the name-only constructor loads nothing.
 */
using UnityEngine;
using UnityEngine.Networking;


namespace Galrarel
{
    public abstract class AssetBundleLoader : AssetBundleOperation
    {
        protected abstract void __Load( string uri);

        public int watcher = 1;
        protected AssetBundleLoader(string name) : base(name) { }

        public AssetBundleLoader( string uri, string name) : base(name)
        {
            __Load(uri);
        }
    }
}
