using UnityEngine;

/// <summary>
/// A party shown as a row of member slots, one a seat; empty seats show empty slots.
/// </summary>
[Version("v4")]
public class ModuleParty : ModuleBase
{
	public UIPartyMemberSlot[] slots;

	protected Party party;

	protected void RefreshSlots()
	{
		if (slots == null) return;
		for (int i = 0; i < slots.Length; i++)
			slots[i].character = (party != null) ? party[i] : null;
	}

	protected override void UpdateModule()
	{
		RefreshSlots();
	}
}
