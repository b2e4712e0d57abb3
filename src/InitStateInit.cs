/// <summary>
/// Fades in from the patch scene's dark screen, then logs in.
/// </summary>
[Version("v4")]
public class InitStateInit : InitStateImpl
{
	Fader fader;

	public InitStateInit(InitScene scene) : base(scene, InitState.Init)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		fader = ReefScreen.FadeIn();
	}

	public override bool OnCheck(ref InitState s)
	{
		if (fader.isDone == false) {
			return false;
		}

		s = InitState.Login;
		return true;
	}
}
