/// <summary>
/// On add, raises the holder's spd modifier by val; on remove, subtracts val again, so add and
/// remove cancel out as long as val reads the same both times.
/// </summary>
public class Option_11007 : BattleOption
{
	public Option_11007()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.spd = changer.spd + val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.spd = changer.spd - val;
	}

	public override string ToString()
	{
		return "다 피해주겠어~";
	}
}
