/// <summary>
/// On add, lowers the holder's agg modifier by val; on remove, adds it back; this is the reverse of
/// Option_11016, which raises the same modifier.
/// </summary>
public class Option_11017 : BattleOption
{
	public Option_11017()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.agg = changer.agg - val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.agg = changer.agg + val;
	}

	public override string ToString()
	{
		return "때리지마~";
	}
}
