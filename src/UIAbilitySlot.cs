using TMPro;
using UnityEngine;

/// <summary>
/// An ability (soul piece): its name and level, locked at level 0, and lit while it is active in
/// the group being set.
/// </summary>
public class UIAbilitySlot : UISlot
{
	public TextMeshProUGUI abilityName;
	public TextMeshProUGUI level;
	public GameObject lockMark;

	public Ability ability { get; private set; }

	public void SetAbility(Ability a, bool active)
	{
		ability = a;
		gameObject.SetActive(a != null);
		if (a == null)
			return;
		abilityName.text = Galrarel.GameString.Get("soulpiece", "name", string.Format("{0}_{1}", a.job, a.idx));
		level.text = "Lv." + a.lv;
		Show(lockMark, a.isLock);
		selected = active;
	}
}
