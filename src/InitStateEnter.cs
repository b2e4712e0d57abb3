/// <summary>
/// Hides every panel; each is shown by its own step.
/// </summary>
[Version("v4")]
public class InitStateEnter : InitStateImpl
{
	public InitStateEnter(InitScene scene) : base(scene, InitState.Enter)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		scene.pLogin.SetActive(false);
		scene.pSignup.SetActive(false);
		scene.pLoading.SetActive(false);
		scene.pOpening.SetActive(false);
	}
}
