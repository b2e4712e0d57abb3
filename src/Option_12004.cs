/// <summary>
/// On add, lowers the holder's eva modifier by val; on remove, adds val back, which cancels the
/// change as long as val reads the same both times.
/// </summary>
public class Option_12004 : BattleOption
{
	public Option_12004()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.eva = changer.eva - val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.eva = changer.eva + val;
	}

	public override string ToString()
	{
		return "회피력 하락";
	}
}
