/*
 * Base of the area scene's states; each keeps the scene it drives.
 */
using Galrarel;

[Version("v4")]
public class AreaStateImpl : FSMBase<AreaState>
{
	protected AreaScene scene;

	public AreaStateImpl(AreaScene scene, AreaState s) : base(s)
	{
		this.scene = scene;
	}
}
