using System.Collections.Generic;

/// <summary>
/// The worlds of the record, one cell each, built when first needed; the current one is marked.
/// </summary>
public class UIWorldList : UIList
{
	List<UIWorldSlot> slots = new List<UIWorldSlot>();

	void Start()
	{
		Build();
	}

	void Build()
	{
		if (loaded)
			return;
		var worlds = Reef.user.record.GetWorldList();
		slots = grid.Build<UIWorldSlot>(worlds.Count);
		for (int i = 0; i < slots.Count; i++)
			slots[i].SetWorld(worlds[i]);
		loaded = true;
	}

	public void SetCurrentWorld(World world)
	{
		Build();
		foreach (var s in slots)
			s.selected = s.world == world;
	}

	public UIWorldSlot GetSlot(World world)
	{
		Build();
		return slots.Find(s => s.world == world);
	}
}
