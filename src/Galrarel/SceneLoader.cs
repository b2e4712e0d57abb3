/*
 * Loads a scene additively once its bundle has been read. Update waits on the bundle read started
 * in the constructor. On the first call that gets past it, Update starts
 * SceneManager.LoadSceneAsync with the asset name as the scene name, then returns true until the
 * scene load completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Galrarel
{
	public class SceneLoader : AssetLoader
  {
		public SceneLoader(string bundleName, string sceneName) : base(bundleName, sceneName)
    {
      checker = AssetBundleManager.ReadAssetBundle(bundleName, true);
    }

    private OperationsChecker checker;
    private string sceneName
    {
      get { return assetName; }
    }

		public override T GetAsset<T>()
    {
			return null;
		}

    private AsyncOperation request;

		public override bool Update()
    {
      if (isDone) return false;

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
			}

			if (request == null)
      {
        var bundle = AssetBundleManager.GetAssetBundle(bundleName);
        request = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
      }

      if (!request.isDone) return true;

      isDone = true;
      return false;
    }
  }
}
