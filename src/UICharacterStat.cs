using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hero's stats at its level (with or without the enhance and rune bonuses), power, level and
/// the exp bar.
/// </summary>
public class UICharacterStat : MonoBehaviour
{
	public TextMeshProUGUI level;
	public TextMeshProUGUI power;
	public TextMeshProUGUI hp;
	public TextMeshProUGUI atk;
	public TextMeshProUGUI def;
	public TextMeshProUGUI eva;
	public TextMeshProUGUI hit;
	public TextMeshProUGUI cri;
	public Image expBar;

	public void SetInfo(Character c, bool plus)
	{
		if (c == null)
			return;
		level.text = string.Format("Lv.{0} / {1}", c.level, c.maxLv);
		power.text = string.Format("{0:#,0}", c.GetPower());
		hp.text = string.Format("{0:#,0}", Formula.hpMax(c, c.level, plus));
		atk.text = string.Format("{0:#,0}", Formula.atk(c, c.level, plus));
		def.text = string.Format("{0:#,0}", Formula.def(c, c.level, plus));
		eva.text = string.Format("{0:#,0}", Formula.eva(c, c.level, plus));
		hit.text = string.Format("{0:#,0}", Formula.hit(c, c.level, plus));
		cri.text = string.Format("{0:#,0}", Formula.cri(c, c.level, plus));
		expBar.fillAmount = Formula.normalizedExp(c);
	}
}
