/*
 * Fetches a bundle from a URI with WWW and registers it with AssetBundleManager. If the manager
 * already holds a bundle of that name, that bundle is registered again and the loader finishes at
 * once. Update is polled until it returns false, and the WWW is disposed after its result is read.
 */
using UnityEngine;

namespace Galrarel
{
	public class AssetBundleRemoteLoader : AssetBundleLoader
  {
		protected WWW www;

		protected AssetBundleRemoteLoader(string name) : base(name) { }
		public AssetBundleRemoteLoader(string uri, string name) : base(uri, name) { }

		protected override void __Load(string uri)
		{
			var bundle = AssetBundleManager.GetAssetBundle(bundleName);
			if (bundle != null)
			{
				isDone = true;
				AssetBundleManager.RegisteAssetBundle(bundleName, bundle, watcher);
				return;
			}
			AssetBundleManager.AddInProgressBundle(this);
			www = new WWW(uri.CombineUri(bundleName));
    }

		public override bool Update()
		{
			if (www == null) return false;
			if (!www.isDone) return true;

			error = www.error;
			if (!isError)
			{
				AssetBundleManager.RegisteAssetBundle(bundleName, www.assetBundle, watcher);
			}
			else
			{
				Debug.LogError(error);
			}
			isDone = true;
			www.Dispose();
			www = null;
			return false;
		}
	}
}
