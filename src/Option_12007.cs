/// <summary>
/// On add, lowers the holder's spd modifier by val; on remove, adds val back, which cancels the
/// change as long as val reads the same both times.
/// </summary>
public class Option_12007 : BattleOption
{
	public Option_12007()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.spd = changer.spd - val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.spd = changer.spd + val;
	}

	public override string ToString()
	{
		return "느려졌어!";
	}
}
