using UnityEngine;

/// <summary>
/// The money an item used on its own gave. The returned wait ends when it has gone.
/// </summary>
[Version("v4")]
public class FloatingAutoMoneyResult : FloatingMoneyResult
{
	public static CustomYield Show(MoneyType type, int value, float life)
	{
		FloatingAutoMoneyResult popup = ShowFloating<FloatingAutoMoneyResult>("floating auto money result", life);
		popup.Init(type, value);
		return popup.request;
	}
}
