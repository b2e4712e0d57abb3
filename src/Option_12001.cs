/// <summary>
/// On add, lowers the maxHp modifier by val and only then calls ChangeMaxHp, so that call already
/// sees the lowered value; on remove, adds val back to the modifier.
/// </summary>
public class Option_12001 : BattleOption
{
	public Option_12001()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.maxHp = changer.maxHp - val;
        this.player.ChangeMaxHp();
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.maxHp = changer.maxHp + val;
	}

	public override string ToString()
	{
		return "힘이 없어~";
	}
}
