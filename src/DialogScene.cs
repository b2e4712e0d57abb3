using System.Collections;
using Galrarel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen scene of a dialog: a picture (from the "s/bg" bundle) with a title and a text.
/// </summary>
[Version("v4")]
public class DialogScene : DialogText
{
	public Image image;

	public IEnumerator SetImage(string illust)
	{
		if (string.IsNullOrEmpty(illust)) yield break;
		yield return ImagePool.LoadSprite(image, "s/bg", illust);
	}
}
