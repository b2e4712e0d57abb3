/// <summary>
/// On each of the holder's actions, heals it by a flat amount of val cast to int.
/// </summary>
public class Option_11020 : BattleOption
{
	public Option_11020()
	{
	}

	public override void OnAction()
	{
        int value = (int)this.val;
        this.battle.OnHeal(this.player, value, true);
	}

	public override string ToString()
	{
		return "지속 회복";
	}
}
