using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A party of up to five heroes. Slots keep their positions: an empty seat is null, and
/// memberCount counts the filled seats.
/// </summary>
public class Party
{
	public const int MAX_MEMBER = 5;

	/// <summary>
	/// Raised whenever the server has changed a party, so the party views redraw.
	/// </summary>
	public static bool changed;

	public PartyType type;
	public int idx;
	public bool isMain;
	public int leaderIdx;
	public PartyStatus status;
	Character[] members = new Character[MAX_MEMBER];

	public Party(PartyType type, int idx)
	{
		this.type = type;
		this.idx = idx;
	}

	public Character this[int i] { get { return i < 0 || i >= MAX_MEMBER ? null : members[i]; } }

	public bool isOpen { get { return status == PartyStatus.OPEN; } }

	public int memberCount
	{
		get
		{
			int n = 0;
			for (int i = 0; i < MAX_MEMBER; i++) if (members[i] != null) n++;
			return n;
		}
	}

	public bool isEmpty { get { return memberCount == 0; } }

	/// <summary>
	/// The AP a party spends on top of a battle's or an expedition's own: one per seated hero.
	/// </summary>
	public int cost { get { return memberCount; } }

	/// <summary>
	/// Takes the party's members and state from the reply; char_no "0" leaves the seat empty.
	/// </summary>
	public void Set(PartyResponse r)
	{
		isMain = r.set > 0;
		leaderIdx = r.leader_idx;
		status = r.status;
		SetMember(0, r.char_no_0);
		SetMember(1, r.char_no_1);
		SetMember(2, r.char_no_2);
		SetMember(3, r.char_no_3);
		SetMember(4, r.char_no_4);
	}

	public void SetMember(int i, Character c)
	{
		if (i < 0 || i >= MAX_MEMBER) return;
		members[i] = c;
	}

	public void SetMember(int i, string charNo)
	{
		SetMember(i, Reef.user.characters[charNo]);
	}

	/// <summary>
	/// Empties the seat and gives back who sat there (null for an empty seat).
	/// </summary>
	public Character PopMember(int i)
	{
		Character c = this[i];
		SetMember(i, (Character)null);
		return c;
	}

	/// <summary>
	/// The seat of the hero, or -1.
	/// </summary>
	public int FindMember(string charNo)
	{
		for (int i = 0; i < MAX_MEMBER; i++)
		{
			if (members[i] != null && members[i].charNo == charNo) return i;
		}
		return -1;
	}

	public bool IsCharacterInParty(Character c)
	{
		return c != null && FindMember(c.charNo) >= 0;
	}

	public int GetPower()
	{
		int power = 0;
		for (int i = 0; i < MAX_MEMBER; i++) if (members[i] != null) power += members[i].GetPower();
		return power;
	}

	public float GetAvgLv()
	{
		int total = 0, cnt = 0;
		for (int i = 0; i < MAX_MEMBER; i++)
		{
			if (members[i] == null) continue;
			cnt++;
			total += members[i].level;
		}
		return cnt == 0 ? 0f : (float)total / cnt;
	}

	/// <summary>
	/// Averages over the open skills, leaving out none and boss skills, as BattleParty does.
	/// </summary>
	public float GetAvgSkillLv()
	{
		int total = 0, cnt = 0;
		for (int i = 0; i < MAX_MEMBER; i++)
		{
			if (members[i] == null) continue;
			foreach (CharacterSkill s in members[i].skills)
			{
				if (s == null || !s.isOpen) continue;
				if (s.data.actionType == SkillAction.none || s.data.actionType == SkillAction.bossskill) continue;
				cnt++;
				total += s.level;
			}
		}
		return cnt == 0 ? 0f : (float)total / cnt;
	}

	/// <summary>
	/// The average rank as a star count: C is 1, B 2, A 3 and so on, rounded down.
	/// </summary>
	public int GetAvgRankOrder()
	{
		int total = 0, cnt = 0;
		for (int i = 0; i < MAX_MEMBER; i++)
		{
			if (members[i] == null || members[i].rank == RankType.UNRANKED) continue;
			cnt++;
			total += (int)Mathf.Log((int)members[i].rank, 2) + 1;
		}
		return cnt == 0 ? 0 : total / cnt;
	}
}
