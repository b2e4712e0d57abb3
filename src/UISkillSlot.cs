using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of a hero's skills on the skill tab (skill number index): icon and level, locked while
/// the skill is not open. A tap reports OnSelectSkill(skill) to the tab.
/// </summary>
public class UISkillSlot : UISlot
{
	public Image icon;
	public TextMeshProUGUI level;
	public GameObject lockMark;

	public int index;

	Character m_character;
	public Character character
	{
		get { return m_character; }
		set
		{
			m_character = value;
			CharacterSkill skill = this.skill;
			SetIcon(icon, "s/icon/skill", skill == null || skill.data == null ? null : skill.data.icon);
			SetText(level, skill == null || !skill.isOpen ? null : "Lv." + skill.level);
			Show(lockMark, skill == null || !skill.isOpen);
			onClick = s => {
				if (this.skill != null && this.skill.isOpen) UIOwner.Report(this, this.skill, "OnSelectSkill");
			};
		}
	}

	CharacterSkill skill
	{
		get { return m_character == null || m_character.skills == null || index >= m_character.skills.Length ? null : m_character.skills[index]; }
	}
}
