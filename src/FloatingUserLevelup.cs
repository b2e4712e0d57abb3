using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// The player's new level after a reply raised it.
/// </summary>
[Version("v4")]
public class FloatingUserLevelup : FloatingResult
{
	public TextMeshProUGUI level;

	public static void Show(User user, float life)
	{
		FloatingUserLevelup popup = ShowFloating<FloatingUserLevelup>("floating user levelup", life);
		popup.level.text = GameString.GetStringFormat("form_user_level", user.level);
	}
}
