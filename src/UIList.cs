using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared part of the lists: the grid of cells, the loaded flag the popups wait on, the reports
/// to the owner (see UIOwner) and the sort keys.
/// </summary>
public class UIList : MonoBehaviour
{
	UIGrid m_grid;

	public UIGrid grid
	{
		get
		{
			if (m_grid == null)
			{
				m_grid = GetComponentInChildren<UIGrid>(true);
				if (m_grid == null) m_grid = gameObject.AddComponent<UIGrid>();
			}
			return m_grid;
		}
	}

	public bool loaded { get; protected set; }

	public void SetActive(bool val)
	{
		gameObject.SetActive(val);
	}

	protected void Report(object value, params string[] methods)
	{
		UIOwner.Report(this, value, methods);
	}

	/// <summary>
	/// One sort key: positive ascending, negative descending, 0 leaves it out.
	/// </summary>
	protected static int Order(int order, int a, int b)
	{
		return order == 0 ? 0 : order > 0 ? a.CompareTo(b) : b.CompareTo(a);
	}

	/// <summary>
	/// Sorts by the keys; entries equal on every key keep their order.
	/// </summary>
	protected static void StableSort<T>(List<T> list, Comparison<T> compare)
	{
		var keep = new List<T>(list);
		list.Sort((a, b) => {
			int c = compare(a, b);
			return c != 0 ? c : keep.IndexOf(a).CompareTo(keep.IndexOf(b));
		});
	}
}
