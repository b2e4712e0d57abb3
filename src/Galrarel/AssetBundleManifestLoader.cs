/*
 * Downloads the manifest bundle and keeps both its AssetBundleManifest and the raw file bytes, so
 * the manifest can be used now and written to disk later with Save. Load is a coroutine that a
 * caller runs, and the loader itself is a yield instruction that keeps waiting until Load
 * succeeds. On a download error only error is set and isDone stays false, so a caller waiting on
 * it must also check isError.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace Galrarel
{
	public class AssetBundleManifestLoader : CustomYieldInstruction
	{
		private AssetBundleManifest m_Manifest;
		public AssetBundleManifest manifest
		{
			get { return m_Manifest; }
			private set { m_Manifest = value; }
		}

		private bool isDone;
		public override bool keepWaiting { get => !isDone; }

		private string m_Error;
		public string error
		{
			get { return m_Error; }
			private set { m_Error = value; }
		}
		public bool isError
		{
			get { return !string.IsNullOrEmpty(error); }
		}

		public AssetBundleManifestLoader()
		{
		}

		private byte[] bytes;

		public IEnumerator Load(string uri, string name)
		{
			Debug.LogFormat("Load {1} at {0}", uri, name);
			
			WWW www = new WWW(uri.CombineUri(name));
			yield return www;

			error = www.error;
			if (!string.IsNullOrEmpty(error))
			{
				Debug.LogWarning(error);
				yield break;
			}
			Debug.LogFormat("Loaded {1} at {0}", uri, name);

			// "AssetBundleManifest" is the fixed name of the manifest object stored inside the
			// platform manifest bundle.
			AssetBundleRequest request = www.assetBundle.LoadAssetAsync<AssetBundleManifest>("AssetBundleManifest");
			yield return request;

			// The bytes are kept before the bundle is unloaded so Save can write the downloaded
			// file as is; until a successful Load they are null.
			bytes = www.bytes;
			manifest = request.asset as AssetBundleManifest;

			isDone = true;

			// 번들에 저장된 매니패스트는 더이상 필요없기 때문에 해제한다.
			www.assetBundle.Unload(false);
			www.Dispose();
			www = null;
		}

    /// <summary>
    /// Performs the same download as Load against PatchServer.uri and the platform name, but only
    /// checks that it succeeds; manifest and bytes are left untouched.
    /// </summary>
    public IEnumerator Test()
    {
      var uri = PatchServer.uri;
      var name = Platform.platform;

			Debug.LogFormat("Load {1} at {0}", uri, name);

			WWW www = new WWW(uri.CombineUri(name));
			yield return www;

			error = www.error;
			if (!string.IsNullOrEmpty(error))
			{
				Debug.LogWarning(error);
				yield break;
			}

			isDone = true;

			// 번들에 저장된 매니패스트는 더이상 필요없기 때문에 해제한다.
			www.assetBundle.Unload(false);
			www.Dispose();
			www = null;
		}

		public void Save(string path, string name)
    {
      path = path.CombineUri(name);
      var dir = Path.GetDirectoryName(path);
      if (!Directory.Exists(dir))
      {
        Directory.CreateDirectory(dir);
      }
      File.WriteAllBytes(path, bytes);
    }
	}
}
