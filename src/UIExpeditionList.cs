using System.Collections.Generic;

/// <summary>
/// The expedition board: one cell per mission under way or on offer. A tap opens the mission's
/// setting popup with its party: the one under way keeps the party of its number, an offered
/// one takes the first expedition party no mission is using.
/// </summary>
public class UIExpeditionList : UIList
{
	List<UIExpeditionSlot> slots = new List<UIExpeditionSlot>();

	public void ResetList(List<Expedition> list)
	{
		slots = grid.Build<UIExpeditionSlot>(list.Count);
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].SetExpedition(i < list.Count ? list[i] : null);
			slots[i].onClick = OnClickSlot;
		}
		loaded = true;
	}

	void OnClickSlot(UISlot cell)
	{
		Expedition e = ((UIExpeditionSlot)cell).expedition;
		if (e == null)
			return;
		var manager = Reef.user.expedition;
		int idx = e.expedition_no;
		if (!e.isDoing)
			for (idx = 0; idx < manager.parties.Count - 1; idx++)
				if (manager.GetDoingExpeditionOrNull(idx) == null)
					break;
		PopupExpeditionSetting.ShowPopup(manager.parties[idx], e);
	}
}
