using System.Collections;
using Galrarel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A speaker of a dialog: portrait (from the "s/illust" bundle), name and line. The portrait stays
/// when the next line names none, and SetOut slides the speaker off its side.
/// </summary>
[Version("v4")]
public class DialogItem : DialogText
{
	public Image illust;
	/// <summary>
	/// The slide of SetOut in units, negative for the left speaker.
	/// </summary>
	public float outDistance = 800f;
	public float outTime = 0.3f;

	string current;

	public IEnumerator SetImage(string illust)
	{
		if (string.IsNullOrEmpty(illust) || illust == current) yield break;
		current = illust;
		yield return ImagePool.LoadSprite(this.illust, "s/illust", illust);
	}

	public IEnumerator SetOut()
	{
		if (!gameObject.activeSelf) yield break;
		bool done = false;
		Vector3 from = transform.position;
		LeanTween.moveX(gameObject, from.x + outDistance, outTime).setOnComplete(() => done = true);
		while (!done) yield return null;
		SetActive(false);
		transform.position = from;
	}
}
