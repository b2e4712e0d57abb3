/*
 * A one-shot effect: when added, it raises every skill turn count of the holder by val cast to
 * int, with no upper limit, and then flags itself as removed.
 */
using System.Collections.Generic;

public class Option_13002 : BattleOption
{
	public Option_13002()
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
				battleSkill.turn += (int)this.val;
			}
		}
		base.removed = true;
	}

	public override string ToString()
	{
		return "스킬 턴 증가";
	}
}
