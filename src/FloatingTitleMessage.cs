using TMPro;
using UnityEngine;

/// <summary>
/// A title with a message, e.g. when a rune is made or cracked.
/// </summary>
[Version("v4")]
public class FloatingTitleMessage : FloatingResult
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI message;

	public static void Show(string title, string message, int life)
	{
		FloatingTitleMessage popup = ShowFloating<FloatingTitleMessage>("floating title message", life);
		popup.title.text = title;
		popup.message.text = message;
	}
}
