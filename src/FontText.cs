using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// A text that takes the font of the current language from FontManager. ReActive sets every live
/// one again after the language changes.
/// </summary>
[Version("v4")]
public class FontText : MonoBehaviour
{
	static readonly List<FontText> all = new List<FontText>();

	public FontType type = FontType.Regular;
	public TextMeshProUGUI text;

	public static void ReActive()
	{
		for (int i = 0; i < all.Count; i++)
			all[i].SetFont();
	}

	void Awake()
	{
		if (text == null) text = GetComponent<TextMeshProUGUI>();
		all.Add(this);
		SetFont();
	}

	void OnDestroy()
	{
		all.Remove(this);
	}

	void SetFont()
	{
		if (text == null) return;
		// Without a FontManager in the scene the prefab's font stays.
		TMP_FontAsset font = FontManager.GetFontPro();
		if (font != null) text.font = font;
		Material mat = FontManager.GetMaterial(type);
		if (mat != null) text.fontSharedMaterial = mat;
	}
}
