using System.Collections;

using Galrarel;
using Galrarel.Network;

/// <summary>
/// A state that runs its work on entry, on the scene.
/// </summary>
[Version("v4")]
public abstract class AreaStateWork : AreaStateImpl
{
	public AreaStateWork(AreaScene scene, AreaState s) : base(scene, s)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		CoroutineRunner.Start(scene, DoWork());
	}

	protected abstract IEnumerator DoWork();

	/// <summary>
	/// A refused request: its error is shown and the player goes back to the area select.
	/// </summary>
	protected IEnumerator Refused(Request req)
	{
		yield return SessionCheck.Check(req.errorCode);
		Toast.Show(req.displayError, 3f);
		SceneUtility.LoadScene(ReefScene.SELECT, true);
	}
}
