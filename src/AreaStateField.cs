/// <summary>
/// The field walks the cells. Back from a battle the field takes up its result (BattleOut); when
/// the field reaches a cell's battle, the battle starts.
/// </summary>
[Version("v4")]
public class AreaStateField : AreaStateImpl
{
	public AreaStateField(AreaScene scene) : base(scene, AreaState.Field)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();

		if (scene.oldState == AreaState.Battle) {
			scene.field.state = FieldState.BattleOut;
		}
	}

	public override bool OnCheck(ref AreaState s)
	{
		if (scene.field.state != FieldState.Battle) {
			return false;
		}

		s = AreaState.Battle;
		return true;
	}
}
