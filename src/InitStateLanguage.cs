/// <summary>
/// A new player first picks the language; closing the popup goes on to sign-up.
/// </summary>
[Version("v4")]
public class InitStateLanguage : InitStateImpl
{
	bool closed;

	public InitStateLanguage(InitScene scene) : base(scene, InitState.Language)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		closed = false;
		PopupLanguage.ShowPopup().onClose = delegate {
			closed = true;
		};
	}

	public override bool OnCheck(ref InitState s)
	{
		if (closed == false) {
			return false;
		}

		s = InitState.Signup;
		return true;
	}
}
