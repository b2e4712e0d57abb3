using System.Collections.Generic;

/// <summary>
/// The player's parties of one type by p_idx: the normal ones (user.parties), one of them the
/// main party, and the expedition ones (user.expedition.parties).
/// </summary>
public class Parties
{
	PartyType type;
	List<Party> list = new List<Party>();
	public int main_idx;

	public Parties(PartyType type)
	{
		this.type = type;
	}

	public int Count { get { return list.Count; } }

	/// <summary>
	/// The party at p_idx, made (closed and empty) when the server has not sent it yet.
	/// </summary>
	public Party this[int idx]
	{
		get
		{
			while (list.Count <= idx) list.Add(new Party(type, list.Count));
			return list[idx];
		}
	}

	public Party mainParty { get { return this[main_idx]; } }

	/// <summary>
	/// Takes a party from the reply; the one the server marks set becomes the main party.
	/// </summary>
	public void SetParty(PartyResponse r)
	{
		Party p = this[r.p_idx];
		p.Set(r);
		if (p.isMain) main_idx = r.p_idx;
	}

	public void SetMainParty(int idx)
	{
		main_idx = idx;
		for (int i = 0; i < list.Count; i++) list[i].isMain = i == idx;
	}

	/// <summary>
	/// The party the hero sits in, or null.
	/// </summary>
	public Party GetPartyCharacterJoinOrNull(Character c)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].IsCharacterInParty(c)) return list[i];
		}
		return null;
	}

	public void UpdateCharacterStatusInParty()
	{
		Reef.user.characters.UpdateCharacterStatus();
	}
}
