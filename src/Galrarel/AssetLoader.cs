/*
 * Base for loaders that read one asset, a scene or a whole bundle from a named bundle. Each
 * instance registers itself with AssetBundleManager as in progress at construction. Its finalizer
 * queues the bundle name as garbage, which ties bundle cleanup to the collection of loaders.
 * Accessors that a subclass does not override throw InvalidOperationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Galrarel
{
	public abstract class AssetLoader : AssetBundleOperation
	{
		public string assetName { get; private set; }

		~AssetLoader()
		{
			// Loaders built with an empty bundle name, such as DummyLoader, queue nothing.
			if (string.IsNullOrEmpty(bundleName)) return;
			AssetBundleManager.AddGarbage(bundleName);
		}
		public AssetLoader(string bundleName, string assetName) : base(bundleName)
		{
			this.assetName = assetName;
			AssetBundleManager.AddInProgressLoader(this);
		}

		public abstract T GetAsset<T>() where T : UnityEngine.Object;

		public virtual GameObject GetAsset() { throw new InvalidOperationException(); }
		public virtual T Instantiate<T>() where T : UnityEngine.Object { throw new InvalidOperationException(); }

		public virtual IEnumerator GetAllAsset<T>(List<UnityEngine.Object> list) where T : UnityEngine.Object { throw new InvalidOperationException(); }
		public virtual UnityEngine.Object GetAsset(string name) { throw new InvalidOperationException(); }
		public virtual T GetAsset<T>(string name) where T : UnityEngine.Object { throw new InvalidOperationException(); }
		public virtual T Instantiate<T>(string name) where T : UnityEngine.Object { throw new InvalidOperationException(); }
  }
}
