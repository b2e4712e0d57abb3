using System.Collections.Generic;

/// <summary>
/// The special dungeons open today (their numbers, as the special info reply lists them), one
/// UISpecialDungeonSlot each; a tap reports OnClickSlot(slot) to the lobby.
/// </summary>
public class UISpecialDungeonList : UIList
{
	List<UISpecialDungeonSlot> slots = new List<UISpecialDungeonSlot>();

	public void SetList(List<string> list)
	{
		slots = grid.Build<UISpecialDungeonSlot>(list.Count);
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].gameObject.SetActive(i < list.Count);
			if (i >= list.Count)
				continue;
			slots[i].info = new SpecialDungeonInfo(list[i]);
			slots[i].SetOn(true);
			slots[i].onClick = s => Report(s, "OnClickSlot");
		}
		loaded = true;
	}

	/// <summary>
	/// All slots lit (no dungeon chosen) or all dimmed (before the chosen one pops up).
	/// </summary>
	public void SetOnOffAllSlot(bool on)
	{
		foreach (var s in slots)
			s.SetOn(on);
	}
}
