using UnityEngine;

/// <summary>
/// A wait that ends when its owner (a toast or a popup) closes it.
/// </summary>
[Version("v4")]
public class CustomYield : CustomYieldInstruction
{
	public bool closed;

	public override bool keepWaiting
	{
		get { return !closed; }
	}
}
