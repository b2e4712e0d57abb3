/// <summary>
/// On add, raises the holder's recv_dmg modifier by val; on remove, subtracts val again, which
/// cancels the change as long as val reads the same both times.
/// </summary>
public class Option_12019 : BattleOption
{
	public Option_12019()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.recv_dmg = changer.recv_dmg + val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.recv_dmg = changer.recv_dmg - val;
	}

	public override string ToString()
	{
		return "데미지 증가";
	}
}
