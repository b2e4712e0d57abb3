/// <summary>
/// While the holder is guarding, GetRecvDmg returns minus val whatever the attacker or skill is,
/// and it returns 0 otherwise.
/// </summary>
public class Ability_21015 : PassiveOption
{
	public Ability_21015()
	{
	}

	public override float GetRecvDmg(BattlePlayer from, BattleSkill skill)
	{
		float result;
		if (this.player.guard)
		{
			result = -this.val;
		}
		else
		{
			result = 0f;
		}
		return result;
	}

	public override string ToString()
	{
		return "방어중 데미지 감소";
	}
}
