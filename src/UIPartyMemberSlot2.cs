using UnityEngine;

/// <summary>
/// A seat of the party shown before a tower floor: the hero cell with a mark when the floor's
/// penalty weighs on the hero.
/// </summary>
public class UIPartyMemberSlot2 : UICharacterSlot
{
	public GameObject penaltyMark;

	public void SetPenalty(PenaltyData penalty)
	{
		Show(penaltyMark, character != null && penalty != null);
	}
}
