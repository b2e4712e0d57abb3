/// <summary>
/// The opening has ended (and faded out); on to the next scene.
/// </summary>
[Version("v4")]
public class InitStateComplete : InitStateImpl
{
	public InitStateComplete(InitScene scene) : base(scene, InitState.Complete)
	{
	}

	public override bool OnCheck(ref InitState s)
	{
		s = InitState.Next;
		return true;
	}
}
