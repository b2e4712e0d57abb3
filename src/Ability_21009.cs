/*
 * At battle start, lowers the turn count of every skill the holder has by val cast to int, and
 * clamps each result at 0; for example, turn 3 with val 5 becomes 0.
 */
using System.Collections.Generic;

public class Ability_21009 : PassiveOption
{
	public Ability_21009()
	{
	}

	public override void OnStart()
	{
		using (List<BattleSkill>.Enumerator enumerator = this.player.skills.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				BattleSkill battleSkill = enumerator.Current;
				battleSkill.turn -= (int)this.val;
				if (battleSkill.turn < 0)
				{
					battleSkill.turn = 0;
				}
			}
		}
	}

	public override string ToString()
	{
		return "스킬 턴 감소";
	}
}
