using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared part of the list cells: the selection mark and the tap, which goes to the callback its
/// list (or owner) set.
/// </summary>
public class UISlot : MonoBehaviour
{
	public GameObject selectMark;

	[NonSerialized]
	public Action<UISlot> onClick;

	bool m_selected;
	public bool selected
	{
		get { return m_selected; }
		set
		{
			m_selected = value;
			if (selectMark != null) selectMark.SetActive(value);
		}
	}

	/// <summary>
	/// The cell's button calls this.
	/// </summary>
	public void OnClick()
	{
		if (onClick != null) onClick(this);
	}

	protected static void SetText(TMP_Text text, string value)
	{
		if (text == null) return;
		text.gameObject.SetActive(!string.IsNullOrEmpty(value));
		text.text = value ?? "";
	}

	/// <summary>
	/// Shows the sprite of that name from the bundle's icons; an empty name hides the image.
	/// </summary>
	protected static void SetIcon(Image image, string bundle, string name)
	{
		if (image == null) return;
		image.gameObject.SetActive(!string.IsNullOrEmpty(name));
		if (!string.IsNullOrEmpty(name))
			Galrarel.ImagePool.GetSprite(image, bundle, name);
	}

	protected static void Show(GameObject go, bool on)
	{
		if (go != null) go.SetActive(on);
	}

	/// <summary>
	/// Shows the effect object for time seconds.
	/// </summary>
	protected static void Flash(GameObject effect, float time)
	{
		effect.SetActive(true);
		LeanTween.cancel(effect);
		LeanTween.value(effect, 0f, 1f, time).setOnComplete(() => effect.SetActive(false));
	}

	/// <summary>
	/// Scales the object to the size over time seconds; the caller waits on it.
	/// </summary>
	protected static IEnumerator ScaleTo(GameObject go, Vector3 to, float time)
	{
		bool done = false;
		LeanTween.scale(go, to, time).setOnComplete(() => done = true);
		while (!done)
			yield return null;
	}

	/// <summary>
	/// Lights the first count marks (stars of a rank) and puts out the rest.
	/// </summary>
	protected static void Light(GameObject[] marks, int count)
	{
		for (int i = 0; i < marks.Length; i++)
			marks[i].SetActive(i < count);
	}
}
