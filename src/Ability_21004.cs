/// <summary>
/// Returns minus val from GetAvoid for skills whose element is FIRE and 0 for any other element;
/// ToString gives a fixed label.
/// </summary>
public class Ability_21004 : PassiveOption
{
	public Ability_21004()
	{
	}

	public override float GetAvoid(BattleSkill skill)
	{
		float result;
		if (skill.ele == Element.FIRE)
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
		return "화속성 회피율 증가";
	}
}
