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

	protected void Report(string method, object value)
	{
		for (Transform t = transform.parent; t != null; t = t.parent)
			foreach (var c in t.GetComponents<MonoBehaviour>())
				if (c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
				{
					SendMessageController.SendMessage(t.gameObject, method, value, SendMessageOptions.DontRequireReceiver);
					return;
				}
	}
}
