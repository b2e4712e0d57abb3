using UnityEngine;

/// <summary>
/// Lays the active day slots out in a row, spacing apart, centred on this object.
/// </summary>
public class UIDays : MonoBehaviour
{
	public float spacing = 150f;

	public void Reposition()
	{
		var slots = GetComponentsInChildren<UIWeekSlot>();
		float x = -(slots.Length - 1) * spacing * 0.5f;
		for (int i = 0; i < slots.Length; i++, x += spacing)
			slots[i].transform.localPosition = new Vector3(x, 0f, 0f);
	}
}
