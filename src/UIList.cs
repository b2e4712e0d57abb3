using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Shared part of the lists: the grid of cells, the loaded flag the popups wait on, and the
/// reports to the owner (the nearest parent with a method of that name, such as OnSelectItem),
/// which reach it through SendMessageController once it is active.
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

	/// <summary>
	/// Sends the value to the nearest parent that has one of the methods (tried in the order
	/// given) taking such a value.
	/// </summary>
	protected void Report(object value, params string[] methods)
	{
		for (Transform t = transform.parent; t != null; t = t.parent)
			foreach (string method in methods)
				foreach (var c in t.GetComponents<MonoBehaviour>())
					foreach (var m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						var ps = m.GetParameters();
						if (m.Name != method || ps.Length != 1 || (value != null && !ps[0].ParameterType.IsInstanceOfType(value)))
							continue;
						SendMessageController.SendMessage(t.gameObject, method, value, SendMessageOptions.DontRequireReceiver);
						return;
					}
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
