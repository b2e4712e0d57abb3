using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skill's card on the skill-up popup, at level slv (the current level unless set): icon,
/// name, level and description. The card widens and narrows with the popup's frame.
/// </summary>
public class UISkillInfo : MonoBehaviour
{
	public Image icon;
	public TextMeshProUGUI skillName;
	public TextMeshProUGUI level;
	public TextMeshProUGUI desc;

	CharacterSkill m_skill;
	int m_slv;

	public CharacterSkill skill
	{
		get { return m_skill; }
		set
		{
			m_skill = value;
			m_slv = value.level;
			Refresh();
		}
	}

	public int slv
	{
		get { return m_slv; }
		set
		{
			m_slv = value;
			Refresh();
		}
	}

	void Refresh()
	{
		Galrarel.ImagePool.GetSprite(icon, "s/icon/skill", m_skill.data.icon);
		skillName.text = m_skill.data.displayName;
		level.text = "Lv." + m_slv;
		desc.text = m_skill.data.displayDesc;
	}

	WideFrame frame
	{
		get
		{
			var f = GetComponent<WideFrame>();
			return f != null ? f : gameObject.AddComponent<WideFrame>();
		}
	}

	public void OpenWide()
	{
		frame.OpenWide();
	}

	public void OpenWideNow()
	{
		frame.OpenWideNow();
	}

	public void CloseWide()
	{
		frame.CloseWide();
	}
}
