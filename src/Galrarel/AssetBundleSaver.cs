/*
 * Downloads a bundle file and passes its bytes to AssetBundleLocalList.Save. It then unloads the
 * bundle that WWW created, together with all of its loaded objects. keepWaiting ends on either
 * success or error, and progress reports 0 when no download exists.
 */
using System.Collections;
using UnityEngine;

namespace Galrarel
{
	public class AssetBundleSaver : CustomYieldInstruction
	{
		private bool isDone;
    public override bool keepWaiting { get => !isDone && !isError; }
		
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

		public float progress
		{
			get { return www == null ? 0f : www.progress; }
		}

		public AssetBundleSaver()
		{
			isDone = false;
		}

		private WWW www;

		public IEnumerator Save(string url, string name, string path)
		{
			www = new WWW(url.CombineUri(name));
			yield return www;

			error = www.error;
			if (!string.IsNullOrEmpty(error))
      {
				yield break;
			}
			AssetBundleLocalList.Save(name, www.bytes);
			isDone = true;
			www.assetBundle.Unload(true);
			www.Dispose();
			www = null;
		}
	}
}
