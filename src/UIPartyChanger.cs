using UnityEngine;

/// <summary>
/// Picks which of the user's parties goes in (`changer` of the gate's party tab): shows the
/// party at partyIndex seat by seat; next and previous wrap around.
/// </summary>
public class UIPartyChanger : MonoBehaviour
{
	public UICharacterSlot[] seats;
	public int partyIndex;

	void OnEnable()
	{
		partyIndex = Reef.user.parties.main_idx;
		Refresh();
	}

	public void OnNextParty()
	{
		partyIndex = (partyIndex + 1) % Reef.user.parties.Count;
		Refresh();
	}

	public void OnPrevParty()
	{
		partyIndex = (partyIndex + Reef.user.parties.Count - 1) % Reef.user.parties.Count;
		Refresh();
	}

	void Refresh()
	{
		Party party = Reef.user.parties[partyIndex];
		for (int i = 0; i < seats.Length; i++)
			seats[i].character = party[i];
	}
}
