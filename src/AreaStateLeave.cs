/// <summary>
/// The area is left without a clear: a lost battle goes back to the area select, a give-up to the
/// lobby.
/// </summary>
[Version("v4")]
public class AreaStateLeave : AreaStateImpl
{
	readonly string next;

	public AreaStateLeave(AreaScene scene, AreaState s, string next) : base(scene, s)
	{
		this.next = next;
	}

	public override void OnEnter()
	{
		base.OnEnter();

		SceneUtility.LoadScene(next, true);
	}
}
