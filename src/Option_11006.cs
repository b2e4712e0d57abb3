/// <summary>
/// On add, raises the holder's cri modifier by val; on remove, subtracts val again, so add and
/// remove cancel out as long as val reads the same both times.
/// </summary>
public class Option_11006 : BattleOption
{
	public Option_11006()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.cri = changer.cri + val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.cri = changer.cri - val;
	}

	public override string ToString()
	{
		return "크리~ 크리~";
	}
}
