using UnityEngine;

/// <summary>
/// A step run by a panel (login, sign-up, loading, opening): the panel is shown on entry and hidden
/// on exit. The panel sets the scene's next state itself.
/// </summary>
[Version("v4")]
public class InitStatePanel : InitStateImpl
{
	GameObject panel;

	public InitStatePanel(InitScene scene, InitState s, GameObject panel) : base(scene, s)
	{
		this.panel = panel;
	}

	public override void OnEnter()
	{
		base.OnEnter();

		panel.SetActive(true);
	}

	public override void OnExit()
	{
		panel.SetActive(false);
	}
}
