using UnityEngine;

/// <summary>
/// Returned by the ReefScreen fades; done when the fade completes.
/// </summary>
[Version("v4")]
public class Fader : CustomYieldInstruction
{
	public bool isDone;

	public override bool keepWaiting
	{
		get { return !isDone; }
	}
}
