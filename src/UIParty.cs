using UnityEngine;

/// <summary>
/// A party shown seat by seat (slots), each seat marked with the penalty the party will carry.
/// </summary>
public class UIParty : MonoBehaviour
{
	public UIPartyMemberSlot2[] slots;

	public void SetParty(Party party, PenaltyData penalty)
	{
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].character = party[i];
			slots[i].SetPenalty(penalty);
		}
	}
}
