using Galrarel;

/// <summary>
/// A failed load: the error is shown, and dismissing it quits.
/// </summary>
[Version("v4")]
public class LoadingStateError : LoadingStateImpl
{
	public LoadingStateError(PanelLoading p) : base(p, LoadingState.Error)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		SystemLayer.ShowAlarm(GameString.GetString("label_error"), panel.error, delegate {
			panel.scene.state = InitState.Quit;
		});
	}
}
