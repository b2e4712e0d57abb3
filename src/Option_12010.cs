/// <summary>
/// On each action, deals poison-type damage to the holder: hpMax times val cut to int, then scaled
/// by 1 plus the WATER-against-holder element advantage times ReefDefine.ele_dmg, and cut to int
/// again.
/// </summary>
public class Option_12010 : BattleOption
{
	public Option_12010()
	{
	}

	public override void OnAction()
	{
		int num = (int)(this.player.stat.hpMax * this.val);
		num = (int)(num * (1f + Galrarel.Extension.GetEleAdvantage(Element.WATER, this.player.ele) * ReefDefine.ele_dmg));
        this.battle.OnDamage(this.player, num, DamageTextType.poison);
	}

	public override string ToString()
	{
		return "으~ 추워";
	}
}
