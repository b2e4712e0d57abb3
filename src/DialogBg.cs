using System.Collections;
using Galrarel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The background picture behind a dialog (from the "s/bg" bundle).
/// </summary>
[Version("v4")]
public class DialogBg : DialogUnit
{
	public Image image;

	public IEnumerator SetImage(string illust)
	{
		if (string.IsNullOrEmpty(illust)) yield break;
		yield return ImagePool.LoadSprite(image, "s/bg", illust);
	}
}
