using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An image whose sprite comes with a separate alpha texture (the bundles keep the two apart);
/// ImagePool sets both.
/// </summary>
[Version("v4")]
public class ImageWithAlpha : Image
{
	public Texture2D alphaTexture;
}
