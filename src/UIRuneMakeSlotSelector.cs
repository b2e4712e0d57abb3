using System;
using UnityEngine;

/// <summary>
/// Takes the taps on the runes to make (their buttons call OnClickSlot) and passes on the tapped
/// slot; empty slots are ignored.
/// </summary>
public class UIRuneMakeSlotSelector : MonoBehaviour
{
	public event Action<UIRuneSlot> onSelect;

	public void OnClickSlot(UISlotHandler handler)
	{
		var slot = handler == null ? null : handler.slot as UIRuneSlot;
		if (slot == null || slot.data == null)
			return;
		if (onSelect != null) onSelect(slot);
	}
}
