/// <summary>
/// Ends the app (login refused, blocked, outdated version, or a failed load).
/// </summary>
[Version("v4")]
public class InitStateQuit : InitStateImpl
{
	public InitStateQuit(InitScene scene) : base(scene, InitState.Quit)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		Reef.Quit();
	}
}
