using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's expeditions (user.expedition): the expedition parties, the expeditions under way,
/// and the list of missions on offer. The offer is drawn again on a renewal (paid, the price
/// doubling with resetCount) and on each periodic reset; a mission started leaves the offer.
/// </summary>
public class ExpeditionManager
{
	const string RESET_TIME_KEY = "expedition_reset_time";
	const int SHOW_COUNT = 5;

	public Parties parties = new Parties(PartyType.expedition);
	public List<Expedition> doingExpeditions = new List<Expedition>();
	public int resetCount;
	List<ExpeditionData> offer = new List<ExpeditionData>();
	List<string> endMissions = new List<string>();
	System.Random random = new System.Random();

	public int lastPeriodicResetTime { get { return PlayerPrefs.GetInt(RESET_TIME_KEY, 0); } }

	public void SavePeriodicResetTime(int time)
	{
		PlayerPrefs.SetInt(RESET_TIME_KEY, time);
	}

	/// <summary>
	/// How many more expeditions may start: the lab's count less those under way.
	/// </summary>
	public int ablePartyCount { get { return Mathf.Max(0, Reef.user.lab.expeditionDoingCount - doingExpeditions.Count); } }

	/// <summary>
	/// Draws a new offer of missions from the sheet, in random order.
	/// </summary>
	public void ResetExpeditions()
	{
		List<ExpeditionData> all = new List<ExpeditionData>(ExpeditionSheet.sheet.GetAllItems());
		offer.Clear();
		endMissions.Clear();
		while (all.Count > 0 && offer.Count < SHOW_COUNT)
		{
			int i = random.Next(all.Count);
			offer.Add(all[i]);
			all.RemoveAt(i);
		}
	}

	/// <summary>
	/// A started mission leaves the offer until the next draw.
	/// </summary>
	public void AddEndMissions(string mission_no)
	{
		if (!endMissions.Contains(mission_no)) endMissions.Add(mission_no);
	}

	/// <summary>
	/// The expeditions under way, then the offered missions not yet started.
	/// </summary>
	public List<Expedition> GetExpeditionsToShow()
	{
		List<Expedition> list = new List<Expedition>(doingExpeditions);
		for (int i = 0; i < offer.Count; i++)
		{
			if (!endMissions.Contains(offer[i].mission_no)) list.Add(new Expedition(offer[i]));
		}
		return list;
	}

	public Expedition GetDoingExpeditionOrNull(int expedition_no)
	{
		for (int i = 0; i < doingExpeditions.Count; i++)
		{
			if (doingExpeditions[i].expedition_no == expedition_no) return doingExpeditions[i];
		}
		return null;
	}

	/// <summary>
	/// Adds the expeditions of the reply, or updates those held (a shortened one gets its new
	/// end time).
	/// </summary>
	public void UpdateDoingExpeditions(List<ExpeditionResponse> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			Expedition e = GetDoingExpeditionOrNull(list[i].expedition_no);
			if (e == null) doingExpeditions.Add(new Expedition(list[i]));
			else e.Set(list[i]);
		}
	}

	/// <summary>
	/// Drops the expeditions of the reply (finished or cancelled).
	/// </summary>
	public void RemoveDoingExpedition(List<ExpeditionResponse> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			Expedition e = GetDoingExpeditionOrNull(list[i].expedition_no);
			if (e != null) doingExpeditions.Remove(e);
		}
	}

	public bool IsCharacterOnExpedition(Character c)
	{
		return parties.GetPartyCharacterJoinOrNull(c) != null;
	}

	public void UpdateCharacterStatusInExpedition()
	{
		Reef.user.characters.UpdateCharacterStatus();
	}
}
