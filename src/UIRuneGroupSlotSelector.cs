using System;
using UnityEngine;

/// <summary>
/// Takes the taps on the rune set tabs (their buttons call OnClickSlot) and passes on the set
/// number.
/// </summary>
public class UIRuneGroupSlotSelector : MonoBehaviour
{
	public event Action<string> onSelect;

	public void OnClickSlot(UISlotHandler handler)
	{
		var slot = handler == null ? null : handler.slot as UIRuneGroupSlot;
		if (slot == null || slot.data == null)
			return;
		if (onSelect != null) onSelect(slot.data.no);
	}
}
