/*
 * When the holder is hit while guarding, it finds the largest hpMax among the living players on
 * its team and heals each of them by that value times val.
 */
using System.Collections.Generic;

public class Ability_21018 : PassiveOption
{
	public Ability_21018()
	{
	}

	public override void OnAttacked(BattlePlayer from, int dmg)
	{
		if (!this.player.guard)
		{
			return;
		}
		// The maximum starts at 0, so an empty living list leaves it at 0 and no heal is made;
		// with hpMax values 900 and 1500 and val 0.05, every living player is healed by 75.
		int num = 0;
		using (List<BattlePlayer>.Enumerator enumerator = this.player.team.livingPlayers.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.stat.hpMax > num)
				{
					num = enumerator.Current.stat.hpMax;
				}
			}
		}
		int value = (int)(num * this.val);
		using (List<BattlePlayer>.Enumerator enumerator = this.player.team.livingPlayers.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				this.battle.OnHeal(enumerator.Current, value, true);
			}
		}
	}

	public override string ToString()
	{
		return "맞으면 팀 HP 회복";
	}
}
