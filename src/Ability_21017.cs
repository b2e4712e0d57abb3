/// <summary>
/// While the holder is guarding, GetAvoid returns val for any skill, and it returns 0 otherwise.
/// </summary>
public class Ability_21017 : PassiveOption
{
	public Ability_21017()
	{
	}

	public override float GetAvoid(BattleSkill skill)
	{
		float result;
		if (this.player.guard)
		{
			result = this.val;
		}
		else
		{
			result = 0f;
		}
		return result;
	}

	public override string ToString()
	{
		return "방어중 회피율 증가";
	}
}
