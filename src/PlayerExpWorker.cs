using UnityEngine;

/// <summary>
/// Sends one player-exp gain to the server (SetPlayerExp) and is waited on until the reply is
/// in; the reply's level, exp and AP are written by ReefResponse.
/// </summary>
public class PlayerExpWorker : CustomYieldInstruction
{
	SetPlayerExpRequest req;

	public PlayerExpWorker(PlayerExpType type)
	{
		req = Reef.SetPlayerExp(type);
	}

	public override bool keepWaiting { get { return req.keepWaiting; } }
}
