using UnityEngine;

/// <summary>
/// Handed to a dialog popup and waited on by its caller: done when the dialog closes; skip tells
/// the caller the player skipped it.
/// </summary>
[Version("v4")]
public class DialogRequest : CustomYieldInstruction
{
	public bool skip;
	public bool closed;

	public DialogRequest(bool skip)
	{
		this.skip = skip;
	}

	public override bool keepWaiting
	{
		get { return !closed; }
	}
}
