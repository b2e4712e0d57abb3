using Galrarel;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The selected rune of the rune menu: icon, name, grade and its two option lines (an option
/// number 0 leaves its line blank).
/// </summary>
public class UIRuneInfo : MonoBehaviour
{
	public Image icon;
	public TextMeshProUGUI runeName;
	public TextMeshProUGUI grade;
	public TextMeshProUGUI option1;
	public TextMeshProUGUI option2;

	RuneItem m_rune;
	public RuneItem rune
	{
		get { return m_rune; }
		set
		{
			m_rune = value;
			ImagePool.GetSprite(icon, "s/icon/item_s", value.data.icon);
			runeName.text = value.displayName;
			grade.text = value.grade.ToString();
			RuneInfoData detail = value.detail;
			option1.text = detail == null ? string.Empty : Option(detail.option1_no, detail.option1_val);
			option2.text = detail == null ? string.Empty : Option(detail.option2_no, detail.option2_val);
		}
	}

	static string Option(int no, float val)
	{
		if (no == 0)
			return string.Empty;
		return string.Format(GameString.GetString("condition_desc_" + no), 0, 0, val * 100f);
	}
}
