/*
 * Base of the loading states: each keeps the PanelLoading it works on.
 */
using Galrarel;

[Version("v4")]
public class LoadingStateImpl : FSMBase<LoadingState>
{
	protected PanelLoading panel;

	public LoadingStateImpl(PanelLoading p, LoadingState s) : base(s)
	{
		panel = p;
	}
}
