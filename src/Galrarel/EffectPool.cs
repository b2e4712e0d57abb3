/*
 * Keeps effect prefabs ready to spawn. Prepare must be yielded before use: it loads four fixed
 * bundles in turn, each through an EffectCache that waits for its BundleLoader and indexes its
 * GameObject assets by file name without extension. GetEffect instantiates a new copy from those
 * permanent caches, while LoadEffect starts or reuses an asset loader through a VolatileCache
 * built with 50.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
namespace Galrarel
{
	// bundle single cache
	internal class EffectCache : CustomYieldInstruction
	{
		bool m_isDone;
		public string name;
		Dictionary<string, GameObject> cached;
		public EffectCache(string name)
		{
			this.name = name;
			// Loading starts in the constructor, so the cache can be yielded straight away;
			// keepWaiting stays true until Load sets isDone.
			CoroutineRunner.Start(Load());
		}
		public virtual bool isDone
		{
			get { return m_isDone; }
			protected set { m_isDone = value; }
		}
		public override bool keepWaiting
		{
			get { return !isDone; }
		}
		System.Collections.IEnumerator Load()
		{
			isDone = false;

			cached = new Dictionary<string, GameObject>();
			BundleLoader ab = (BundleLoader)AssetBundleManager.LoadBundle(name);
			yield return ab;
			// Each asset name is reduced to its bare file name, e.g. a name ending in hit.prefab
			// becomes hit; the first GameObject with that key is kept and later ones are skipped.
			string[] ss = ab.GetAllAssetName(true);
			int len = ss.Length;
			for (int i = 0; i < len; i++)
			{
				var n = Path.GetFileNameWithoutExtension(ss[i]);
				var obj = ab.GetAsset<GameObject>(n);
				if (obj != null && !cached.ContainsKey(n))
				{
					cached.Add(n, obj);
				}
			}
			isDone = true;
		}
		// 무조건 인스턴시에이트
		public GameObject GetEffect(string name)
		{
			if (!cached.ContainsKey(name))
			{
				return null;
			}
			// Each call creates a new instance, which the caller owns.
			return GameObject.Instantiate<GameObject>(cached[name]);
		}
		public bool HasEffect(string name)
		{
			return cached.ContainsKey(name);
		}
	}
	public class EffectPool : MonoBehaviour
	{
		static EffectPool m_inst;
		Dictionary<string, EffectCache> permanentCache;
		VolatileCache<AssetLoader> volatileCache;
        static EffectPool inst
        {
            get
            {
				// Created on first access on a GameObject kept across scene loads.
				if (m_inst == null)
				{
					GameObject go = new GameObject();
					go.name = "(dont destroy) effect pool";
					DontDestroyOnLoad(go);
					m_inst = go.AddComponent<EffectPool>();
				}
				return m_inst;
            }
        }
        public static System.Collections.IEnumerator Prepare()
		{
			yield return inst._Prepare();
		}
		public static GameObject GetEffect(string bundle, string name)
		{
			return inst._GetEffect(bundle, name);
		}
		public static AssetLoader LoadEffect(string bundle, string name)
		{
			return inst._LoadEffect(bundle, name);
		}
		System.Collections.IEnumerator _Prepare()
		{
			Debug.Log ("=====> prepare game effect");
			permanentCache = new Dictionary<string, EffectCache>();
			volatileCache = new VolatileCache<AssetLoader>(50);

			var cache = new EffectCache("s/effect/common");
			yield return cache;
			permanentCache.Add(cache.name, cache);

			cache = new EffectCache("s/effect/magic");
			yield return cache;
			permanentCache.Add(cache.name, cache);

			cache = new EffectCache("s/effect/looping");
			yield return cache;
			permanentCache.Add(cache.name, cache);

			cache = new EffectCache("s/throwobject");
			yield return cache;
			permanentCache.Add(cache.name, cache);
			Debug.Log ("=====> end");
		}
		bool _HasEffect(string bundle, string name)
		{
			if (!permanentCache.ContainsKey(bundle))
			{
				return false;
			}
			return permanentCache[bundle].HasEffect(name);
		}
		public GameObject _GetEffect(string bundle, string name)
		{
			// Needs Prepare to have run; an unknown bundle or effect name yields null.
			if (!permanentCache.ContainsKey(bundle))
			{
				return null;
			}
			return permanentCache[bundle].GetEffect(name);
		}
		public AssetLoader _LoadEffect(string bundle, string name)
		{
			AssetLoader loader = null;
			// The first request for a bundle and name starts a loader and stores it; later
			// requests get that same loader, finished or not.
			if (!volatileCache.Contains(bundle, name))
			{
				loader = AssetBundleManager.LoadAsset(bundle, name);
				volatileCache.Push(bundle, name, loader);
			}
			else
			{
				loader = volatileCache.Get(bundle, name);
			}
			return loader;
		}
	}
}
