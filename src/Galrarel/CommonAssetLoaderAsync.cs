/*
 * Loads one named asset from a bundle with LoadAssetAsync, driven by polling Update. Update first
 * waits on the bundle read started in the constructor. It then starts the asset request on the
 * first call where the bundle is available and keeps returning true until that request is done.
 */
using UnityEngine;

namespace Galrarel
{
	public class CommonAssetLoaderAsync : AssetLoader
	{
		public CommonAssetLoaderAsync(string bundleName, string assetName) : base(bundleName, assetName)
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
      // If the bundle lookup returns null, no request is made, the loader still finishes, and both
      // GetAsset overloads return null.
      if (bundle != null)
      {
        if (request == null)
        { // 로딩 시작
          request = bundle.LoadAssetAsync(assetName);
        }

        if (!request.isDone) return true;
      }
      Debug.LogFormat("complete load asset[{0} - {1}]", assetName, request != null ? request.asset : null);
			isDone = true;
			return false;
		}

		public override T GetAsset<T>()
		{
      if (request == null) return null;
			return request.asset as T;
		}

    public override GameObject GetAsset()
    {
      if (request == null) return null;
      return request.asset as GameObject;
    }

		private OperationsChecker checker;
		private AssetBundleRequest request;
		private AssetBundle bundle;
	}
}
