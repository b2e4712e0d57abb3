using TMPro;
using UnityEngine;

/// <summary>
/// The rune an enchantment gave (the enchant row's result item).
/// </summary>
[Version("v4")]
public class FloatingRuneUpResult : FloatingResult
{
	public TextMeshProUGUI itemName;

	public static void Show(RuneEnchantData data)
	{
		FloatingRuneUpResult popup = ShowFloating<FloatingRuneUpResult>("floating rune up result", 2f);
		ItemData item = ItemSheet.sheet.GetItem(data.result_item);
		popup.itemName.text = (item != null) ? item.displayName : data.result_item;
	}
}
