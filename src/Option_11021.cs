/// <summary>
/// On each of the holder's actions, heals it by hpMax times val, cut to int; for example, 800 times
/// 0.05 gives 40.
/// </summary>
public class Option_11021 : BattleOption
{
	public Option_11021()
	{
	}

	public override void OnAction()
	{
        int value = (int)(this.player.stat.hpMax * this.val);
        this.battle.OnHeal(this.player, value, true);
	}

	public override string ToString()
	{
		return "비율 회복";
	}
}
