using System.Collections.Generic;

/// <summary>
/// The month's login stamps in day order; the days before today (day) are stamped already.
/// </summary>
public class UILoginStampList : UIList
{
	public int day;

	readonly List<LoginStampResponse> stamps = new List<LoginStampResponse>();
	List<UILoginStampSlot> slots = new List<UILoginStampSlot>();

	public void Add(LoginStampResponse r)
	{
		stamps.Add(r);
	}

	public void SortList()
	{
		StableSort(stamps, (a, b) => a.day.CompareTo(b.day));
		slots = grid.Build<UILoginStampSlot>(stamps.Count);
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].gameObject.SetActive(i < stamps.Count);
			if (i >= stamps.Count)
				continue;
			slots[i].SetStamp(stamps[i]);
			slots[i].isChecked = stamps[i].day < day;
			slots[i].SetActiveEffect(false);
		}
		loaded = true;
	}

	/// <summary>
	/// The slot of that day of the month, or null.
	/// </summary>
	public UILoginStampSlot GetSlot(int day)
	{
		return slots.Find(s => s.stampData != null && s.stampData.day == day);
	}
}
