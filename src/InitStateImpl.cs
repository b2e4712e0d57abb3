/*
 * Base for the init scene's states, giving each one the scene it drives.
 */
using Galrarel;

[Version("v4")]
public class InitStateImpl : FSMBase<InitState>
{
	protected InitScene scene;

	public InitStateImpl(InitScene scene, InitState s) : base(s)
	{
		this.scene = scene;
	}
}
