/*
 * Loads one named asset from a bundle synchronously once the bundle is available. The constructor
 * starts reading the bundle through AssetBundleManager. Update waits on that checker, fetches the
 * bundle, then loads the asset once with GetAsset(string) and caches it. The parameterless
 * GetAsset overloads and Instantiate<T> return or clone that cached object.
 */
using UnityEngine;

namespace Galrarel
{
	public class CommonAssetLoader : AssetLoader
	{
		public CommonAssetLoader(string bundleName, string assetName) : base(bundleName, assetName)
		{
			checker = AssetBundleManager.ReadAssetBundle(bundleName, true);
		}

		public override bool Update()
		{
      if (checker != null)
      {
        if (!checker.isDone) return true;
        if (checker.isError)
        {
          isDone = true;
          error = checker.error;
          Debug.LogError(error);
          return false;
        }
        checker = null;
        bundle = AssetBundleManager.GetAssetBundle(bundleName);
      }

			if (bundle != null && asset == null)
			{
				asset = GetAsset(assetName);
			}

			isDone = true;
			return false;
		}

		public override Object GetAsset(string name)
    {
			var names = bundle.GetAllAssetNames();
			// A name the bundle contains loads directly; otherwise LoadAssetWithSubAssets is tried
			// and its first object is returned, or null when it returns none.
			if (bundle.Contains(name))
      {
				return bundle.LoadAsset(name);
			}
			var result = bundle.LoadAssetWithSubAssets(name);
			if (result.Length == 0) return null;
			
			return result[0];
		}

		public override T GetAsset<T>(string name)
    {
			return bundle.LoadAsset<T>(name);
		}

    public override T Instantiate<T>(string name)
    {
			T obj = GetAsset<T>(name);
			if (obj == null) return null;
			return MonoBehaviour.Instantiate(obj);
		}

    public override T GetAsset<T>()
    {
			return asset as T;
		}

		public override GameObject GetAsset()
		{
			return GetAsset<GameObject>();
		}

    public override T Instantiate<T>()
    {
      T obj = GetAsset<T>();
			if (obj == null) return null;
			return MonoBehaviour.Instantiate(obj);
		}

		private OperationsChecker checker;
		private Object asset;
		private AssetBundle bundle;
  }
}
