/// <summary>
/// On add, raises the holder's agg modifier by val; on remove, subtracts it again; Option_11017
/// does the opposite, and the two cancel when they carry equal val.
/// </summary>
public class Option_11016 : BattleOption
{
	public Option_11016()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.agg = changer.agg + val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.agg = changer.agg - val;
	}

	public override string ToString()
	{
		return "다 막아주겠어~";
	}
}
