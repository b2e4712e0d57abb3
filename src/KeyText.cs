using System.Collections.Generic;
using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// A text whose content is the string of a key in the current language. ReActive sets every live
/// one again after the language changes.
/// </summary>
[Version("v4")]
public class KeyText : MonoBehaviour
{
	static readonly List<KeyText> all = new List<KeyText>();

	public string key;
	public TextMeshProUGUI text;

	public static void ReActive()
	{
		for (int i = 0; i < all.Count; i++)
			all[i].SetText();
	}

	void Awake()
	{
		if (text == null) text = GetComponent<TextMeshProUGUI>();
		all.Add(this);
		SetText();
	}

	void OnDestroy()
	{
		all.Remove(this);
	}

	void SetText()
	{
		if (text == null || string.IsNullOrEmpty(key)) return;
		text.text = GameString.GetString(key);
	}
}
