/*
 * A single persistent component that, every fixed update, advances each in-progress bundle loader
 * and asset loader held by AssetBundleManager, removes those whose Update returns false, and
 * releases one queued garbage bundle name. Destroying it clears the singleton and runs
 * AssetBundleManager.Cleanup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Galrarel
{
	internal class AssetBundleObserver : MonoBehaviour
	{
		private static AssetBundleObserver _observer;
		public static bool created
		{
			get { return _observer != null; }
		}
		private void Awake()
		{
			if (_observer != null)
			{
				Debug.LogError("this object(AssetBundleObserver) is created already");
				// A second instance throws, so AssetBundleManager.CreateObserver checks created
				// before adding one.
				throw new System.InvalidOperationException("this object(AssetBundleObserver) is created already");
			}
			DontDestroyOnLoad(gameObject);
			name = "(dont destroyed) assetbundle observer";
			_observer = this;
		}
		private void OnDestroy()
		{
			_observer = null;
			AssetBundleManager.Cleanup();
		}
		private void FixedUpdate()
		{
			ObserveInProgressBundle();
			ObserveInProgressLoader();
			ObserveGarbage();
		}
		private void ObserveInProgressBundle()
		{
			// Finished keys are gathered first because removing from a dictionary during
			// enumeration invalidates the enumerator.
			List<string> clearTarget = new List<string>();
			var en = AssetBundleManager.inProgressBundle.GetEnumerator();
			while (en.MoveNext())
			{
				var kv = en.Current;
				if (!kv.Value.Update())
				{
					Debug.LogFormat("번들 로딩 완료 {0}", kv.Key);
					clearTarget.Add(kv.Key);
				}
			}

			foreach (var item in clearTarget)
			{
				AssetBundleManager.inProgressBundle.Remove(item);
			}
		}
		private void ObserveInProgressLoader()
		{
			int len = AssetBundleManager.inProgressLoader.Count;
			int i = 0;
			while (i < len)
			{
				if (!AssetBundleManager.inProgressLoader[i++].Update())
				{
					// Steps back to the finished loader's index and shrinks the bound, so the next
					// pass reads the element that shifts into that slot.
					i--;
					len--;
					Debug.LogFormat ("에셋 로딩 완료 {0}", AssetBundleManager.inProgressLoader[i].assetName);
					AssetBundleManager.inProgressLoader.RemoveAt(i);
				}				
			}
		}
		private void ObserveGarbage()
		{
			if (AssetBundleManager.garbage.Count == 0)
			{
				return;
			}
			// Only one garbage name is handled per fixed update.
			AssetBundleManager.RemoveAssetBundle(AssetBundleManager.garbage[0]);
			AssetBundleManager.garbage.RemoveAt(0);
		}
	}
}
