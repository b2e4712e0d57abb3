/// <summary>
/// A copy of a party's seats as the char_no strings SetParty sends ("0" for an empty seat), to
/// change before sending; the party itself changes only when the server answers.
/// </summary>
public class PartyEditor
{
	public int pnum;
	public int set;
	public int leaderIdx;
	public PartyStatus status;
	public string[] slots = new string[Party.MAX_MEMBER];

	public PartyEditor(Party party)
	{
		pnum = party.idx;
		set = party.isMain ? 1 : 0;
		leaderIdx = party.leaderIdx;
		status = party.status;
		for (int i = 0; i < slots.Length; i++)
			slots[i] = party[i] == null ? "0" : party[i].charNo;
	}

	/// <summary>
	/// Seats the hero at i; a hero already in another seat leaves that seat.
	/// </summary>
	public void SetMember(int i, string charNo)
	{
		for (int j = 0; j < slots.Length; j++)
		{
			if (slots[j] == charNo) slots[j] = "0";
		}
		slots[i] = charNo;
	}

	public void ReleaseMember(int i)
	{
		slots[i] = "0";
	}
}
