using UnityEngine;

/// <summary>
/// The game's tracker. No tracking service is part of this build, so the events go to the log.
/// </summary>
[Version("v4")]
public class ReefTracker
{
	public virtual void Send(string action)
	{
		Debug.Log("track : " + action);
	}
}
