using TMPro;
using UnityEngine;

/// <summary>
/// The centre text of a dialog: a narrator line with an optional name, and a screen effect.
/// </summary>
[Version("v4")]
public class DialogText : DialogUnit
{
	public TextMeshProUGUI nameText;
	public TextMeshProUGUI text;
	public Animator effect;

	public void SetData(string name, string text)
	{
		nameText.text = name;
		nameText.gameObject.SetActive(!string.IsNullOrEmpty(name));
		this.text.text = text;
	}

	/// <summary>
	/// Plays the named effect as an animator trigger.
	/// </summary>
	public void SetEffect(string effect)
	{
		if (this.effect == null || string.IsNullOrEmpty(effect)) return;
		this.effect.SetTrigger(effect);
	}
}
