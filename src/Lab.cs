/// <summary>
/// The player's facility levels (user.lab): how much the inventory holds, how many battle pocket
/// slots and expedition parties are open, and the expedition level whose
/// ExpeditionRefreshSheet row prices a renewal. No reply carries the inventory size or the
/// expedition level, so they start at the first level's values.
/// </summary>
public class Lab
{
	public int maxWeight = 100;
	public int expeditionLv = 1;

	/// <summary>
	/// The battle pocket's level, as the server keeps it, is its count of open slots.
	/// </summary>
	public int battleItemCount { get { return UnityEngine.Mathf.Clamp((int)Reef.user.pocket.lv, 0, ItemPocket.SLOT_COUNT); } }

	/// <summary>
	/// One expedition at a time per open expedition party.
	/// </summary>
	public int expeditionDoingCount
	{
		get
		{
			Parties p = Reef.user.expedition.parties;
			int n = 0;
			for (int i = 0; i < p.Count; i++) if (p[i].isOpen) n++;
			return n;
		}
	}
}
