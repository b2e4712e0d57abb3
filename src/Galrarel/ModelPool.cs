/*
 * Supplies model loaders for characters, weapons and thrown objects from one pool object that is
 * created on first use and kept across scene loads. Prepare must finish before any Get call,
 * because it creates the loader cache. Each Get method builds a bundle path from its category and
 * name, then passes it to _GetModel. _GetModel reuses a cached loader for the same bundle and
 * asset name, and can optionally hand the caller a fresh instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Galrarel;

namespace Galrarel
{
    public class ModelPool : MonoBehaviour
    {
        static ModelPool m_inst;
        /// <summary>
        /// The first access creates a GameObject marked DontDestroyOnLoad and adds the pool to it,
        /// so later calls reuse m_inst.
        /// </summary>
        static ModelPool inst
        {
            get
            {
                if(m_inst == null)
                {
                    var go = new GameObject();
                    go.name = "(dont destroy) model pool";
                    DontDestroyOnLoad(go);
                    m_inst = go.AddComponent< ModelPool >();
                }
                return m_inst;
            }
        }

        public static IEnumerator Prepare()
        {
            yield return inst._Prepare();
        }

        #region 캐릭터, 무기, 오브젝트, 탄알 등등

        public static AssetLoader GetCharacterPreview( string name, Action< GameObject > callback = null )
        {
            var bundle = string.Format("char/{0}", name);
            return inst._GetModel(bundle, name, callback);
        }

        public static AssetLoader GetCharacter( string name, Action< GameObject > callback = null )
        {
            var bundle = string.Format("char/{0}", name);
            return inst._GetModel(bundle, name, callback);
        }

        public static AssetLoader GetWeapon( string name, Action< GameObject > callback = null )
        {
            var bundle = string.Format("weapon/{0}", name);
            return inst._GetModel(bundle, name, callback);
        }

        public static AssetLoader GetWeaponPreview( string name, Action< GameObject > callback = null )
        {
            var bundle = string.Format("weapon/{0}", name);
            // Uses the same bundle as GetWeapon but adds a suffix to the asset name: "sword" loads
            // "sword_preview" from "weapon/sword".
            return inst._GetModel(bundle, name + "_preview", callback);
        }

        public static AssetLoader GetThrowObject( string name, Action<GameObject> callback = null)
        {
            // Every thrown object shares one bundle, and name selects the asset inside it.
            var bundle = "s/throwobject";
            return inst._GetModel(bundle, name, callback);
        }

        #endregion

#region =====
        VolatileCache<AssetLoader> cached;

        IEnumerator _Prepare()
        {
	    Debug.Log("=====> prepare model");
            cached = new VolatileCache<AssetLoader>(30);
            // Yields once, so the caller's coroutine resumes on a later frame.
            yield return 0;
	    Debug.Log("=====> end");
        }

        public AssetLoader _GetModel( string bundle, string name, Action<GameObject> callback )
        {
            AssetLoader loader = null;
            // The cache key is the bundle and name pair, and only a miss calls
            // AssetBundleManager.LoadAsset.
            if (cached.Contains(bundle, name) == false)
            {
                loader = AssetBundleManager.LoadAsset(bundle, name);
                cached.Push( bundle, name, loader );
            }
            else
            {
                loader = cached.Get(bundle, name);
            }

            // Each call with a callback creates a new GameObject from the shared loader; without
            // one, the caller gets only the loader.
            if( callback != null )
            {
                if( loader.isDone )
                {
                    var go = loader.Instantiate<GameObject>();
                    callback( go );
                }
                else
                {
                    // Otherwise the loader and the instantiate-and-callback step are passed to
                    // CoroutineRunner.Start instead of running now.
                    CoroutineRunner.Start( loader, () => {
                        var go = loader.Instantiate<GameObject>();
                        callback( go );
                    });
                }
            }

            return loader;
        }
#endregion
    }
}
