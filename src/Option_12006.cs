/// <summary>
/// On add, lowers the holder's cri modifier by val; on remove, adds val back, which cancels the
/// change as long as val reads the same both times.
/// </summary>
public class Option_12006 : BattleOption
{
	public Option_12006()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.cri = changer.cri - val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.cri = changer.cri + val;
	}

	public override string ToString()
	{
		return "크리 하락";
	}
}
