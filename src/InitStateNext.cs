/// <summary>
/// Leaves for the scene after login (InitScene.nextScene).
/// </summary>
[Version("v4")]
public class InitStateNext : InitStateImpl
{
	public InitStateNext(InitScene scene) : base(scene, InitState.Next)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		SceneUtility.LoadScene(InitScene.nextScene);
	}
}
