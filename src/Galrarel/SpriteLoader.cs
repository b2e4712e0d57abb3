/*
 * Turns the loaded asset into a Sprite when the base load ends. A Sprite asset is used as is,
 * while a Texture2D becomes a full-size, centre-pivot sprite at 1 pixel per unit. The texture
 * named after the sprite's texture plus "_alpha" is then fetched from the same bundle.
 */
using UnityEngine;

namespace Galrarel
{
  public class SpriteLoader : CommonAssetLoader
  {
		public Sprite sprite;
		public Texture2D alpha;

		public SpriteLoader(string bundleName, string assetName) : base(bundleName, assetName) { }

		public override bool Update()
		{
			var b = base.Update();
			if (!b)
      {
				sprite = GetAsset<Sprite>();
				if (sprite == null)
        {
					var texture = GetAsset<Texture2D>();
					if (texture != null)
					{
						sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1f);
					}
					else
					{
						sprite = null;
					}
				}
				if (sprite != null)
				{
					alpha = GetAsset<Texture2D>(sprite.texture.name + "_alpha");
				}
			}
			return b;
		}
	}
}
