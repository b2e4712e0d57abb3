using UnityEngine;

/// <summary>
/// A panel of a popup that shows one thing at a time (a tab of the inventory or the member info).
/// It refreshes itself when it is switched on; empty is the placeholder shown when it has
/// nothing to show.
/// </summary>
[Version("v4")]
public class ModuleBase : MonoBehaviour
{
	public GameObject empty;

	public void SetActive(bool val)
	{
		gameObject.SetActive(val);
		if (val) UpdateModule();
	}

	protected virtual void UpdateModule()
	{
	}
}
