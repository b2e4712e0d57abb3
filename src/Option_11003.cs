/// <summary>
/// On add, raises the holder's def modifier by val; on remove, subtracts val again, so add and
/// remove cancel out as long as val reads the same both times.
/// </summary>
public class Option_11003 : BattleOption
{
	public Option_11003()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.def = changer.def + val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.def = changer.def - val;
	}

	public override string ToString()
	{
		return "방어력 상승";
	}
}
