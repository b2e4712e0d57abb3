/*
 * Coordinates asset bundle loading through shared static state: the manifest fetched by
 * Initialize, loaders still running, registered bundle frames with watcher counts, and a garbage
 * queue of bundle names to release. Initialize must finish before ReadAssetBundle or
 * RemoveAssetBundle, since both read dependencies from the manifest. ReadAssetBundle chooses a
 * patch loader or a local loader per bundle through AssetBundleLocalList, or reuses one already in
 * progress. AssetBundleObserver drives the in-progress collections each fixed update and calls
 * Cleanup when destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Galrarel
{
	public static class AssetBundleManager
	{
		static bool m_simulator = false;
		static bool m_isDone = false;

		internal static List<AssetLoader> 			inProgressLoader = new List<AssetLoader>();
		internal static Dictionary<string, AssetBundleLoader> inProgressBundle = new Dictionary<string, AssetBundleLoader>();
		internal static Dictionary<string, AssetBundleFrame> bundles	= new Dictionary<string, AssetBundleFrame>();
		internal static List<string>				garbage	= new List<string>();

		static AssetBundleManifest _manifest;

		public static bool simulator
		{
			get { return m_simulator; }
			private set
			{
				Debug.LogFormat("Simulation Mode : {0}", value);
				m_simulator = value;
			}
		}

		public static AssetBundleManifest manifest
		{
			get { return _manifest; }
			private set { _manifest = value; }
		}

		static string m_error;
		public static string error
		{
			get { return m_error; }
			private set { m_error = value; }
		}
		public static bool isError
		{
			get { return !string.IsNullOrEmpty(error); }
		}

		public static bool isDone
		{
			get { return m_isDone; }
			private set { m_isDone = value; }
		}

		internal static void AddInProgressLoader(AssetLoader loader)
		{
			if (inProgressLoader == null)
			{
				inProgressLoader = new List<AssetLoader>();
			}
			inProgressLoader.Add(loader);
			Debug.LogFormat ("InProgressLoader ({0}) 추가 ({1})", loader.assetName, inProgressLoader.Count);
		}
		internal static AssetBundleLoader FindInProgressBundle(string bundle)
		{
			if (inProgressBundle == null)
			{
				return null;
			}
			if (inProgressBundle.ContainsKey(bundle))
			{
				return inProgressBundle[bundle];
			}
			return null;
		}
		internal static void AddInProgressBundle(AssetBundleLoader op)
		{
			if (inProgressBundle == null)
			{
				inProgressBundle = new Dictionary<string, AssetBundleLoader>();
			}
			// Dictionary.Add throws when a loader for the same bundle name is already present;
			// FindInProgressBundle lets callers reuse that loader instead.
			inProgressBundle.Add(op.bundleName, op);
			Debug.LogFormat ("InProgressBundle ({0}) 추가 ({1})", op.bundleName, inProgressBundle.Count);
		}
		internal static AssetBundle GetAssetBundle(string name)
		{
			if (bundles != null && bundles.ContainsKey(name))
			{
				return bundles[name];
			}
			return null;
		}
		/// <summary>
		/// Groups the named bundle and, unless checkDependencies is false, each bundle the manifest
		/// lists as its dependency into one OperationsChecker.
		/// </summary>
		public static OperationsChecker ReadAssetBundle(string name, bool checkDependencies = true)
		{
			var op = new OperationsChecker(__ReadAssetBundle(name));
			if (!checkDependencies)
			{
				return op;
			}

			var list = manifest.GetAllDependencies(name);
			foreach (var item in list)
			{
				op.Add(__ReadAssetBundle(item));
			}
			return op;
		}
		private static AssetBundleLoader __ReadAssetBundle(string name)
		{
			var loader = FindInProgressBundle(name);
			if (loader == null)
			{
				Debug.LogFormat("AssetBundle 로딩 시작 ({0})", name);
				// A bundle not in the local list, or whose stored hash differs from the manifest,
				// comes from the patch server; otherwise it is read from LocalPath.uri.
				if (AssetBundleLocalList.IsNeedDownload(name))
				{
					loader = new AssetBundlePatchLoader(PatchServer.uri, name, LocalPath.uri);
				}
				else
				{
					loader = new AssetBundleLocalLoader(LocalPath.uri, name);
				}
			}
			else
			{
				Debug.LogFormat("이미 진행 중 ({0})", name);
				// Each extra request for a bundle already loading adds one to its watcher count
				// instead of starting a second load.
				loader.watcher++;
			}
			return loader;
		}

		internal static void RegisteAssetBundle(string name, AssetBundle bundle, int watcher)
		{
			if (bundles == null)
			{
				bundles = new Dictionary<string, AssetBundleFrame>();
			}
			// A bundle registered again keeps its first AssetBundle and only adds the new watcher
			// count to the frame.
			if (bundles.ContainsKey(name))
			{
				bundles[name].watcher += watcher;
			}
			else
			{
				Debug.LogFormat("Asset Bundle ({0}) 신규 등록", name);
				bundles.Add(name, new AssetBundleFrame(name, bundle, watcher));
			}			
		}
		internal static void RemoveAssetBundle(string name)
		{
			__RemoveAssetBundle(name);
			// Releases the bundle and then each manifest dependency once, matching what
			// ReadAssetBundle requested with dependencies.
			var list = manifest.GetAllDependencies(name);
			foreach (var item in list)
			{
				__RemoveAssetBundle(item);
			}
		}
		static void __RemoveAssetBundle(string name)
		{
			if (!bundles.ContainsKey(name))
			{
				Debug.LogFormat("[일치하는 에셋번들을({0}) 찾을 수가 없음.", name);
				return;
			}
			var bundle = bundles[name];
			// The bundle is unloaded and dropped from the map only when the frame's Remove returns
			// true; an unregistered name is just logged.
			if (bundle.Remove())
			{
				UnloadAssetBundle(bundle);
			}
		}

		internal static void UnloadAssetBundle(AssetBundleFrame frame)
		{
			frame.Unload();
			if (!bundles.ContainsKey (frame.name))
			{
				return;
			}
			bundles.Remove (frame.name);
		}
		internal static void AddGarbage(string name)
		{
			if (garbage == null)
			{
				return;
			}
			garbage.Add(name);
		}
		internal static void ClearGarbage()
		{
			garbage.Clear();
		}
		public static IEnumerator Initialize(bool simulatorMode)
		{
			// The observer is created first so in-progress loaders are driven each fixed update.
			CreateObserver();
			
			simulator = simulatorMode;
			AssetBundleManifestLoader loader = new AssetBundleManifestLoader();
			yield return loader.Load(PatchServer.uri, Platform.platform);
			// On failure error is set and isDone stays false, so callers should test isError as
			// well as isDone.
			if (loader.isError)
			{
				error = loader.error;
				yield break;
			}
			manifest = loader.manifest;
			loader = null;
			isDone = true;
		}
		internal static void CreateObserver()
		{
			if (AssetBundleObserver.created)
			{
				return;
			}
			var go = new GameObject();
			go.AddComponent<AssetBundleObserver>();
		}

		/// <summary>
		/// Starts a BundleLoader for each name and groups them in one OperationsChecker; an empty
		/// list gives an empty checker.
		/// </summary>
		public static AssetBundleOperation CachingBundle(List<string> names)
		{
			OperationsChecker op = new OperationsChecker();
			for (int i = 0, len = names.Count; i < len; i++)
			{
				op.Add(LoadBundle(names[i]));
			}
			return op;
		}

		/// <summary>
		/// Unloads every registered bundle, then clears and nulls the manifest and shared
		/// collections; AddInProgressLoader, AddInProgressBundle and RegisteAssetBundle recreate
		/// their collection on next use.
		/// </summary>
		public static void Cleanup()
		{
			var en = bundles.GetEnumerator();
			while (en.MoveNext())
			{
				AssetBundleFrame frame = en.Current.Value;
				frame.Unload();
			}
			manifest = null;
			inProgressLoader.Clear();
			inProgressLoader = null;
			inProgressBundle.Clear();
			inProgressBundle = null;
			bundles.Clear();
			bundles = null;
			garbage.Clear();
			garbage = null;
		}

		public static AssetLoader LoadBundle(string bundleName)
		{
			BundleLoader loader = new BundleLoader(bundleName);
			return loader;
		}

		public static AssetLoader LoadAsset(string bundleName, string assetName)
		{
			CommonAssetLoader loader = new CommonAssetLoader(bundleName, assetName);
			return loader;
		}
		
		public static AssetLoader LoadThrowobject()
		{
			BundleLoader loader = new BundleLoader("throwobject");
			return loader;
		}
		public static AssetLoader LoadEffect(string s)
		{
			BundleLoader loader = new BundleLoader(s);
			return loader;
		}

		public static AssetLoader LoadSprite(string bundleName, string assetName)
		{
			SpriteLoader loader = new SpriteLoader(bundleName, assetName);
			return loader;
		}

		public static AssetLoader LoadScene(string bundleName, string sceneName)
		{
			SceneLoader loader = new SceneLoader(bundleName, sceneName);
			return loader;
		}
		public static IEnumerator LoadCachedLevel(string bundleName, string levelName)
		{
			yield return LoadScene(bundleName, levelName);
		}
	}
}
