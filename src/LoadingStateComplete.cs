/// <summary>
/// Everything is loaded: the scene goes on to the opening.
/// </summary>
[Version("v4")]
public class LoadingStateComplete : LoadingStateImpl
{
	public LoadingStateComplete(PanelLoading p) : base(p, LoadingState.Complete)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		panel.scene.state = InitState.Opening;
	}
}
