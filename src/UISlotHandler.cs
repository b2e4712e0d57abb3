using UnityEngine;

/// <summary>
/// Sits on a cell's button, which passes it to the popup's OnClickSlot; slot is the cell it
/// belongs to (the nearest UISlot on it or above it).
/// </summary>
public class UISlotHandler : MonoBehaviour
{
	public UISlot slot { get { return GetComponentInParent<UISlot>(); } }
}
