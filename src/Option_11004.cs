/// <summary>
/// On add, raises the holder's eva modifier by val; on remove, subtracts val again, so add and
/// remove cancel out as long as val reads the same both times.
/// </summary>
public class Option_11004 : BattleOption
{
	public Option_11004()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.eva = changer.eva + val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.eva = changer.eva - val;
	}

	public override string ToString()
	{
		return "회피력 상승";
	}
}
