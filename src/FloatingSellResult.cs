using TMPro;
using UnityEngine;

/// <summary>
/// The gold a sale brought, e.g. "+1,200".
/// </summary>
[Version("v4")]
public class FloatingSellResult : FloatingResult
{
	public TextMeshProUGUI gold;

	public static void Show(int gold, float life)
	{
		FloatingSellResult popup = ShowFloating<FloatingSellResult>("floating sell result", life);
		popup.gold.text = string.Format("+{0:#,0}", gold);
	}
}
