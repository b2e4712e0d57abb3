/*
 * Downloads a bundle over WWW like the remote loader. On success it also hands the bytes to
 * AssetBundleLocalList.Set before registering the bundle with AssetBundleManager. A bundle the
 * manager already holds is reused without a download.
 */
namespace Galrarel
{
	public class AssetBundlePatchLoader : AssetBundleLoader
	{
		protected string path;
		protected UnityEngine.WWW www;

		protected AssetBundlePatchLoader(string name) : base(name) { }
		public AssetBundlePatchLoader(string uri, string name, string path) : base(uri, name)
		{
			this.path = path;
		}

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
			www = new UnityEngine.WWW(uri.CombineUri(bundleName));
		}

		public override bool Update()
		{
			// No pending download means __Load reused a cached bundle.
			if (www == null) return false;
			if (!www.isDone) return true;

			error = www.error;
			if (!isError)
			{
				// Only successful downloads reach AssetBundleLocalList; a failure is logged and
				// still marked done, so callers must check isError.
				AssetBundleLocalList.Set(bundleName, www.bytes);
				AssetBundleManager.RegisteAssetBundle(bundleName, www.assetBundle, watcher);
			}
			else
			{
				UnityEngine.Debug.LogError(error);
			}
			isDone = true;
			www.Dispose();
			www = null;
			return false;
		}
	}
}
