/// <summary>
/// On add, lowers the holder's def modifier by val; on remove, adds val back, which cancels the
/// change as long as val reads the same both times.
/// </summary>
public class Option_12003 : BattleOption
{
	public Option_12003()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.def = changer.def - val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.def = changer.def + val;
	}

	public override string ToString()
	{
		return "방어력 하락";
	}
}
