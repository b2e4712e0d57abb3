using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cells of a list (`list.grid`): one slot per entry, made from the prefab, and at least
/// minCount cells so that a short or empty list still shows its empty cells.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public GameObject prefab;
	public int minCount;

	readonly List<UISlot> slots = new List<UISlot>();

	public int count { get { return slots.Count; } }

	public T GetSlot<T>(int index) where T : UISlot
	{
		if (index < 0 || index >= slots.Count)
			return null;
		return slots[index] as T;
	}

	/// <summary>
	/// Keeps the cells already made and adds or drops cells until there are max(entries,
	/// minCount) of them.
	/// </summary>
	public List<T> Build<T>(int entries) where T : UISlot
	{
		int want = Mathf.Max(entries, minCount);
		while (slots.Count > want)
		{
			var last = slots[slots.Count - 1];
			slots.RemoveAt(slots.Count - 1);
			Destroy(last.gameObject);
		}
		while (slots.Count < want)
		{
			GameObject go = prefab != null ? Instantiate(prefab) : new GameObject(typeof(T).Name);
			go.name = typeof(T).Name + " " + slots.Count;
			T slot = go.GetComponent<T>();
			if (slot == null) slot = go.AddComponent<T>();
			go.transform.SetParent(transform, false);
			go.SetActive(true);
			slots.Add(slot);
		}
		var list = new List<T>(slots.Count);
		foreach (var s in slots) list.Add((T)s);
		return list;
	}

	public void Clear()
	{
		foreach (var s in slots) Destroy(s.gameObject);
		slots.Clear();
	}
}
