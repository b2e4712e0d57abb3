/// <summary>
/// When the holder is hit, deals dmg times val, cut to int, back to the attacker as skill-type
/// damage; for example, 250 times 0.1 gives 25.
/// </summary>
public class Option_11008 : BattleOption
{
	public Option_11008()
	{
	}

	public override void OnAttacked(BattlePlayer from, int dmg)
	{
		int num = (int)(dmg * this.val);
		this.battle.OnDamage(from, num, DamageTextType.skill);
	}

	public override string ToString()
	{
		return "데미지 반사";
	}
}
