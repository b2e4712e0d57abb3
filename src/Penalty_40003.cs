/// <summary>
/// On add, subtracts the same val from six modifiers: maxHp, atk, def, eva, hit and cri. spd and
/// agg are not changed. ChangeMaxHp is called last, after the maxHp modifier is lowered.
/// </summary>
public class Penalty_40003 : PassiveOption
{
	public Penalty_40003()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.maxHp = changer.maxHp - val;
        changer.atk = changer.atk - val;
        changer.def = changer.def - val;
        changer.eva = changer.eva - val;
        changer.hit = changer.hit - val;
        changer.cri = changer.cri - val;
        this.player.ChangeMaxHp();

    }

	public override string ToString()
	{
		return "모든 스탯 하락";
	}
}
