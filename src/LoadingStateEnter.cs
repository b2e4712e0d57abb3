/// <summary>
/// Enter state of the loading machine: it clears the panel's error, which LoadingStateStep checks
/// to choose Error.
/// </summary>
[Version("v4")]
public class LoadingStateEnter : LoadingStateImpl
{
	public LoadingStateEnter(PanelLoading p) : base(p, LoadingState.Enter)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		panel.error = null;
	}
}
