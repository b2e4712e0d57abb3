public class Penalty_40003 : PassiveOption
{
	public Penalty_40003()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		// The same val is taken from maxHp, atk, def, eva, hit and cri; spd is left as it is.
		changer.maxHp = changer.maxHp - val;
        BattleStatChanger changer2 = player.stat.changer;
        changer2.atk = changer2.atk - val;
        BattleStatChanger changer3 = player.stat.changer;
        changer3.def = changer3.def - val;
        BattleStatChanger changer4 = player.stat.changer;
        changer4.eva = changer4.eva - val;
        BattleStatChanger changer5 = player.stat.changer;
        changer5.hit = changer5.hit - val;
        BattleStatChanger changer6 = player.stat.changer;
        changer6.cri = changer6.cri - val;
        // Runs after all changer edits, so it sees the lowered maxHp.
        this.player.ChangeMaxHp();

    }

	public override string ToString()
	{
		return "모든 스탯 하락";
	}
}
