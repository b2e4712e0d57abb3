using TMPro;
using UnityEngine;

/// <summary>
/// The money a scroll gave, e.g. "+500" beside the gold icon.
/// </summary>
[Version("v4")]
public class FloatingMoneyResult : FloatingResult
{
	public MoneyIcon icon;
	public TextMeshProUGUI value;

	public static void Show(MoneyType type, int value)
	{
		FloatingMoneyResult popup = ShowFloating<FloatingMoneyResult>("floating money result", 2f);
		popup.Init(type, value);
	}

	protected void Init(MoneyType type, int value)
	{
		icon.type = type;
		this.value.text = string.Format("+{0:#,0}", value);
	}
}
