/// <summary>
/// While the holder is guarding, GetEva returns val for any skill, and it returns 0 otherwise.
/// </summary>
public class Ability_21016 : PassiveOption
{
	public Ability_21016()
	{
	}

	public override float GetEva(BattleSkill skill)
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
		return "방어중 저항력 증가";
	}
}
