/*
 * Loads an asset bundle from a local location, using either WWW or AssetBundle.LoadFromFileAsync
 * depending on the form of the path. __Load first reuses a bundle that AssetBundleManager already
 * holds. Otherwise it registers the loader as in progress and starts one of the two requests.
 * Update is then polled until it returns false, by which time the bundle is registered with
 * AssetBundleManager or the error has been logged.
 */
using UnityEngine;

namespace Galrarel
{
	public class AssetBundleLocalLoader : AssetBundleRemoteLoader
	{
		protected AssetBundleLocalLoader(string name = "") : base(name) { }
		public AssetBundleLocalLoader(string path, string name) : base(name)
		{
			string platform = Utility.GetRuntimePlatformName();
			__Load(path);
		}

		private AssetBundleCreateRequest request;

		protected override void __Load(string path)
		{
			AssetBundle bundle = AssetBundleManager.GetAssetBundle(bundleName);
			if (bundle != null)
			{
				isDone = true;
				AssetBundleManager.RegisteAssetBundle(bundleName, bundle, watcher);
				return;
			}
			AssetBundleManager.AddInProgressBundle(this);
			// A path containing ":///" is treated as a URI and fetched with WWW; any other path is
			// opened directly from disk.
			if (path.Contains(":///"))
			{
				www = new WWW(path.CombineUri(bundleName));
			}
			else
			{
				request = AssetBundle.LoadFromFileAsync(path.CombineUri(bundleName));
			}
		}

		public override bool Update()
		{
			// No pending request means __Load reused an already loaded bundle, so there is nothing
			// left to poll.
			if (request == null && www == null) return false;
			if (request != null)
			{
				if (!request.isDone) return true;
				AssetBundleManager.RegisteAssetBundle(bundleName, request.assetBundle, watcher);
				isDone = true;
				request = null;
			}
			else
			{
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
			}
			return false;
		}
	}
}
