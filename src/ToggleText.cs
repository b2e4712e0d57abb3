using TMPro;
using UnityEngine;

/// <summary>
/// A cost or condition text: shown in its normal colour while met (on) and in the warning colour
/// while not (off).
/// </summary>
public class ToggleText : UIToggle
{
	public TextMeshProUGUI textPro;
	public Color onColor = Color.white;
	public Color offColor = Color.red;

	protected override void Refresh()
	{
		base.Refresh();
		if (textPro != null) textPro.color = isOn ? onColor : offColor;
	}
}
