using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// Whether a skill upgrade took, with the level it went from and to ("Lv.3 → Lv.4") or stayed at.
/// </summary>
[Version("v4")]
public class FloatingSkillUpResult : FloatingResult
{
	public TextMeshProUGUI result;
	public TextMeshProUGUI level;
	public GameObject success;
	public GameObject fail;

	public static void Show(CharacterSkill skill, bool isSuccess)
	{
		Show(skill, isSuccess, skill.level);
	}

	/// <summary>
	/// prevLevel is the level before the request; skill holds the level after it.
	/// </summary>
	public static void Show(CharacterSkill skill, bool isSuccess, int prevLevel)
	{
		FloatingSkillUpResult popup = ShowFloating<FloatingSkillUpResult>("floating skillup result", 2f);
		popup.success.SetActive(isSuccess);
		popup.fail.SetActive(!isSuccess);
		popup.result.text = GameString.GetString(isSuccess ? "label_skillup_success" : "label_skillup_fail");
		if (isSuccess && skill.level != prevLevel)
			popup.level.text = string.Format("Lv.{0} → Lv.{1}", prevLevel, skill.level);
		else
			popup.level.text = string.Format("Lv.{0}", skill.level);
	}
}
