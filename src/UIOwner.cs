using System.Reflection;
using UnityEngine;

/// <summary>
/// How lists and slots tell their owner (the popup or module holding them) what was tapped: the
/// value goes to the nearest parent that has one of the named methods (tried in the order given)
/// taking such a value, through SendMessageController, so it arrives once the owner is active.
/// </summary>
public static class UIOwner
{
	public static void Report(Component from, object value, params string[] methods)
	{
		for (Transform t = from.transform.parent; t != null; t = t.parent)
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
}
