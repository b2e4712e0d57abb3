/*
 * Placeholder loader with empty names; Update reports no further work and GetAsset<T> returns
 * null.
 */
using UnityEngine;

namespace Galrarel
{
  public class DummyLoader : AssetLoader
  {
		public DummyLoader() : base(string.Empty, string.Empty) { }

    public override T GetAsset<T>()
    {
      return null;
    }

    public override bool Update()
    {
			return false;
    }
  }
}
