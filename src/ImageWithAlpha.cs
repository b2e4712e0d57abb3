using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An image whose sprite keeps its alpha in a separate texture (the bundles split them);
/// ImagePool sets both together.
/// </summary>
public class ImageWithAlpha : Image
{
	public Texture2D alphaTexture { get; set; }
}
