/// <summary>
/// On add, raises the holder's hit modifier by val; on remove, subtracts val again, so add and
/// remove cancel out as long as val reads the same both times.
/// </summary>
public class Option_11005 : BattleOption
{
	public Option_11005()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.hit = changer.hit + val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.hit = changer.hit - val;
	}

	public override string ToString()
	{
		return "명중력 증가";
	}
}
