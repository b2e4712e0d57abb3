/*
 * When the holder is hit while guarding, lowers every one of its skill turn counts by val cast to
 * int, and clamps each at 0 so a count never goes negative.
 */
using System.Collections.Generic;

public class Ability_21019 : PassiveOption
{
	public Ability_21019()
	{
	}

	public override void OnAttacked(BattlePlayer from, int dmg)
	{
		if (!this.player.guard)
		{
			return;
		}
		using (List<BattleSkill>.Enumerator enumerator = this.player.skills.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				enumerator.Current.turn -= (int)this.val;
				if (enumerator.Current.turn < 0)
				{
					enumerator.Current.turn = 0;
				}
			}
		}
	}

	public override string ToString()
	{
		return "맞으면 스킬 턴 감소";
	}
}
