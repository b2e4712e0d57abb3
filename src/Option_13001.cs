/*
 * A one-shot effect: when added, it lowers every skill turn count of the holder by val cast to
 * int, clamps each at 0, and then flags itself as removed.
 */
using System.Collections.Generic;

public class Option_13001 : BattleOption
{
	public Option_13001()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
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
		// The flag is set after the loop, so the option has already done all its work in OnAdd
		// before it is marked for removal.
		base.removed = true;
	}

	public override string ToString()
	{
		return "스킬 턴 감소";
	}
}
