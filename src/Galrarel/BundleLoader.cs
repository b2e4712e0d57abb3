/*
 * Gives access to every asset in a bundle rather than a single one, using the bundle name as the
 * asset name. The constructor asks AssetBundleManager to read the bundle. Update waits on the
 * returned checker and then fetches the loaded bundle, which the named accessors and GetAllAsset
 * work on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Galrarel
{
	public class BundleLoader : AssetLoader
	{
		public BundleLoader(string bundleName) : base(bundleName, bundleName)
		{
			checker = AssetBundleManager.ReadAssetBundle(bundleName, true);
		}

    public override bool Update()
    {
      // The checker is cleared after success, so later calls go straight to finishing.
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

      isDone = true;
      return false;
    }

    private OperationsChecker checker;
		private AssetBundle bundle;

		public override T GetAsset<T>()
		{
			throw new System.InvalidOperationException();
		}

		public virtual string[] GetAllAssetName(bool isEffectAndSimulation = false)
		{
			return bundle.GetAllAssetNames();
		}

		public override IEnumerator GetAllAsset<T>(List<Object> list)
		{
			// The list is cleared first and refilled with every asset of type T after the async
			// load completes, so this must run as a coroutine.
			list.Clear();
			AssetBundleRequest req = bundle.LoadAllAssetsAsync<T>();
			yield return req;
			list.InsertRange(0, req.allAssets);
		}

		public override T GetAsset<T>(string name)
		{
			if (bundle == null) return null;
			return bundle.LoadAsset<T>(name);
		}

		public override T Instantiate<T>(string name)
		{
			T obj = GetAsset<T>(name);
			if (obj == null) return null;
			T ret = Object.Instantiate(obj);
			obj = null;
			return ret;
		}
	}
}
