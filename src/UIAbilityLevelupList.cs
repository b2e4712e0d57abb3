using System.Collections.Generic;

/// <summary>
/// The abilities of a job (0 for all jobs), in sheet order; a tap opens the ability's level-up
/// popup, after which the list shows the new level.
/// </summary>
public class UIAbilityLevelupList : UIList
{
	int job;
	List<UIAbilitySlot> slots = new List<UIAbilitySlot>();

	public void SetList(int job)
	{
		this.job = job;
		var abilities = new List<Ability>();
		foreach (SoulPieceData d in Rows(job))
			abilities.Add(Reef.user.ability.GetAbility(d.job, d.idx));
		slots = grid.Build<UIAbilitySlot>(abilities.Count);
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].SetAbility(i < abilities.Count ? abilities[i] : null, false);
			slots[i].onClick = OnClickSlot;
		}
		loaded = true;
	}

	static List<SoulPieceData> Rows(int job)
	{
		if (job != 0)
			return SoulPieceSheet.sheet.GetList(job) ?? new List<SoulPieceData>();
		return SoulPieceSheet.sheet.GetAllItems();
	}

	void OnClickSlot(UISlot cell)
	{
		Ability a = ((UIAbilitySlot)cell).ability;
		if (a == null)
			return;
		// The info shows a level and the next: a locked ability (level 0) shows its first level.
		if (a.isLock)
			a = new Ability(a.data, a.data.default_lv);
		PopupAbilityLevelupInfo.Show(a).onOk = () => SetList(job);
	}
}
