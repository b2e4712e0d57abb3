/*
 * Supplies sprites to UI Image components from asset bundles. Prepare must be yielded first: it
 * fills an ImageCache for each of five fixed icon bundles, holding sprites by name and textures
 * whose name contains _alpha, then loads the bg and illust bundles and keeps their loaders.
 * GetSprite assigns right away from those caches, falling back to a sprite named Dummy, while
 * LoadSprite fetches through a SpriteLoader shared via a VolatileCache built with 50 and assigns
 * when it finishes. ImageWithAlpha targets also receive the matching alpha texture.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Galrarel
{
	// bundle single cache
	internal class ImageCache : CustomYieldInstruction
	{
		bool m_isDone;
		public string name;
		Dictionary<string, Sprite> cached;
		Dictionary<string, Texture2D> alphas;
		public ImageCache(string name)
		{
			this.name = name;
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
		public Texture2D GetAlpha(Sprite s)
		{
			if (s == null)
			{
				return null;
			}
			// Found by naming convention: a sprite on texture hero looks up hero_alpha, and gets
			// null when none was loaded.
			string name = s.texture.name + "_alpha";
			if (alphas.ContainsKey(name))
			{
				return alphas[name];
			}
			return null;
		}
		System.Collections.IEnumerator Load()
		{
			isDone = false;

			cached = new Dictionary<string, Sprite>();
			alphas = new Dictionary<string, Texture2D>();

			BundleLoader ab = (BundleLoader)AssetBundleManager.LoadBundle(name);
			yield return ab;
			string[] ss = ab.GetAllAssetName(false);
			List<Object> list = new List<Object>();
			// Each GetAllAsset call is waited on before the list is read.
			yield return ab.GetAllAsset<Sprite>(list);			
			int len = list.Count;
			for (int i = 0; i < len; i++)
			{
				var sprite = list[i] as Sprite;
				if (sprite != null && !cached.ContainsKey(sprite.name))
				{
					cached.Add(sprite.name, sprite);
				}
			}
			list.Clear();
			yield return ab.GetAllAsset<Texture2D>(list);
			len = list.Count;
			for (int i = 0; i < len; i++)
			{
				var texture = list[i] as Texture2D;
				// IndexOf above zero keeps names containing _alpha anywhere but at the very start,
				// e.g. hero_alpha is kept and _alpha alone is not.
				if (texture.name.IndexOf("_alpha") > 0)
				{
					alphas.Add(texture.name, texture);
				}
			}
			isDone = true;
		}
		public Sprite GetSprite(string name)
		{
			if (!cached.ContainsKey(name))
			{
				return null;
			}
			return cached[name];
		}
		public bool HasSprite(string name)
		{
			return cached.ContainsKey(name);
		}
	}
	public class ImagePool : MonoBehaviour
	{
		static ImagePool m_inst;
		Dictionary<string, ImageCache> permanentCache;
		VolatileCache<AssetLoader> volatileCache;
		AssetLoader bgBundle;
		AssetLoader illustBundle;
		static ImagePool inst
		{
			get
			{
				if (m_inst == null)
				{
					GameObject go = new GameObject();
					go.name = "(dont destroy) image pool";
					DontDestroyOnLoad(go);
					m_inst = go.AddComponent<ImagePool>();
				}
				return m_inst;
			}
		}
		public static System.Collections.IEnumerator Prepare()
		{
			yield return inst._Prepare();
		}
		public static void GetSprite(Image img, string bundle, string name)
		{
			if (img == null)
			{
				return;
			}
			// ImageWithAlpha is checked first so its overloads, which also set alphaTexture, are
			// used.
			if (img is ImageWithAlpha)
			{
				inst._GetSprite(img as ImageWithAlpha, bundle, name);
			}
			else
			{
				inst._GetSprite(img, bundle, name);
			}
		}
		public static AssetLoader LoadSprite(Image img, string bundle, string name, LoaderChecker checker=null)
		{
			if (img == null)
			{
				// A null image gets a DummyLoader, so callers still receive a loader to yield.
				return new DummyLoader();
			}
			if (img is ImageWithAlpha)
			{
				return inst._LoadSprite(img as ImageWithAlpha, bundle, name, checker);
			}
			else
			{
				return inst._LoadSprite(img, bundle, name, checker);
			}
		}
		public static void GetUserIcon(Image img, int no)
		{
			// The number is zero-padded to three digits, e.g. 7 becomes i007 in the user icon
			// bundle.
			GetSprite(img, "s/icon/user", string.Format("i{0:000}", no));
		}
		System.Collections.IEnumerator _Prepare()
		{
			Debug.Log ("=====> prepare game image");
			permanentCache = new Dictionary<string, ImageCache>();
			volatileCache = new VolatileCache<AssetLoader>(50);

			var cache = new ImageCache("s/icon/char_s");
			yield return cache;
			permanentCache.Add(cache.name, cache);

			cache = new ImageCache("s/icon/char");
			yield return cache;
			permanentCache.Add(cache.name, cache);

			cache = new ImageCache("s/icon/item_s");
			yield return cache;
			permanentCache.Add(cache.name, cache);

			cache = new ImageCache("s/icon/skill");
			yield return cache;
			permanentCache.Add(cache.name, cache);

			cache = new ImageCache("s/icon/user");
			yield return cache;
			permanentCache.Add(cache.name, cache);

			// bg and illust are only loaded and held, not indexed into an ImageCache.
			bgBundle = AssetBundleManager.LoadBundle("s/bg");
			yield return bgBundle;

			illustBundle = AssetBundleManager.LoadBundle("s/illust");
			yield return illustBundle;
			Debug.Log ("=====> end");
		}
		bool _HasSprite(string bundle, string name)
		{
			if (!permanentCache.ContainsKey(bundle))
			{
				return false;
			}
			return permanentCache[bundle].HasSprite(name);
		}
		public void _GetSprite(Image img, string bundle, string name)
		{
			// An unknown bundle leaves the image unchanged; an unknown name shows that bundle's
			// Dummy sprite, or null if it has none.
			if (!permanentCache.ContainsKey(bundle))
			{
				return;
			}
			if (!permanentCache[bundle].HasSprite(name))
			{
				img.sprite = permanentCache[bundle].GetSprite("Dummy");
			}
			else
			{
				img.sprite = permanentCache[bundle].GetSprite(name);
			}
		}
		// 없으면 비동기 로딩
		public AssetLoader _LoadSprite(Image img, string bundle, string name, LoaderChecker checker)
		{
			SpriteLoader loader = null;
			if (!volatileCache.Contains(bundle, name))
			{
				loader = (SpriteLoader)AssetBundleManager.LoadSprite(bundle, name);				
				volatileCache.Push(bundle, name, loader);
			}
			else
			{
				loader = (SpriteLoader)volatileCache.Get(bundle, name);
			}
			// The image stays disabled until a sprite is assigned, either at once when the shared
			// loader has already finished or in the completion callback.
			img.enabled = false;
			if (loader.isDone)
			{
				img.enabled = true;
				img.sprite = loader.sprite;
			}
			else
			{
				CoroutineRunner.Start(loader, () =>
				{
					// When the checker is cancelled by then, the image is left disabled and
					// unassigned.
					if (checker != null && checker.cancel)
					{

						return;
					}
					img.enabled = true;
					img.sprite = loader.sprite;
				});
			}
			return loader;
		}
		public void _GetSprite(ImageWithAlpha img, string bundle, string name)
		{
			if (!permanentCache.ContainsKey(bundle))
			{
				return;
			}
			if (!permanentCache[bundle].HasSprite(name))
			{
				img.sprite = permanentCache[bundle].GetSprite("Dummy");
			}
			else
			{
				img.sprite = permanentCache[bundle].GetSprite(name);
				// The alpha texture is set only for a found sprite; the Dummy branch keeps
				// whatever alphaTexture the image had.
				img.alphaTexture = permanentCache[bundle].GetAlpha(img.sprite);
			}
		}
		// 없으면 비동기 로딩
		public AssetLoader _LoadSprite(ImageWithAlpha img, string bundle, string name, LoaderChecker checker)
		{
			SpriteLoader loader = null;
			if (!volatileCache.Contains(bundle, name))
			{
				loader = (SpriteLoader)AssetBundleManager.LoadSprite(bundle, name);
				volatileCache.Push(bundle, name, loader);
			}
			else
			{
				loader = (SpriteLoader)volatileCache.Get(bundle, name);
			}
			img.enabled = false;
			if (loader.isDone)
			{
				img.enabled = true;
				img.sprite = loader.sprite;
				// Uses the loader's own alpha rather than the ImageCache naming lookup.
				img.alphaTexture = loader.alpha;
			}
			else
			{
				CoroutineRunner.Start(loader, () =>
				{
					if (checker != null && checker.cancel)
					{

						return;
					}
					img.enabled = true;
					img.sprite = loader.sprite;
					img.alphaTexture = loader.alpha;
				});
			}
			return loader;
		}
	}
}
