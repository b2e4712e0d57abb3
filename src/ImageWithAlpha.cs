using UnityEngine;
using UnityEngine.UI;

/// <summary>
<<<<<<< HEAD
/// An image whose sprite comes with a separate alpha texture (the bundles keep the two apart);
/// ImagePool sets both.
/// </summary>
[Version("v4")]
public class ImageWithAlpha : Image
{
	public Texture2D alphaTexture;
=======
/// An image whose sprite keeps its alpha in a separate texture (the bundles split them);
/// ImagePool sets both together.
/// </summary>
public class ImageWithAlpha : Image
{
	public Texture2D alphaTexture { get; set; }
>>>>>>> main
}
