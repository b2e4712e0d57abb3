using UnityEngine;

/// <summary>
/// A hero's rune sockets: each shows the rune worn there; the sockets past the count the hero's
/// rank opens (pet_cnt) are locked.
/// </summary>
public class UICharacterRune : MonoBehaviour
{
	public UIRuneSlot[] slots;

	public void UpdateSlots(Character character)
	{
		RankInfoData rank = character.rankInfo;
		int open = rank == null ? 0 : rank.pet_cnt;
		for (int i = 0; i < slots.Length; i++)
		{
			var slot = slots[i];
			slot._index = i;
			slot.item = i < character.runes.Length ? character.runes[i] : null;
			slot.slotState = slot.item == null ? UIRuneSlot.RuneSlotState.EMPTY : UIRuneSlot.RuneSlotState.ON;
			slot.isLock = i >= open;
		}
	}
}
