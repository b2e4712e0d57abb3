/// <summary>
/// Returns minus val from GetAvoid for skills whose element is WOOD and 0 for any other element;
/// ToString gives a fixed label.
/// </summary>
public class Ability_21006 : PassiveOption
{
	public Ability_21006()
	{
	}

	public override float GetAvoid(BattleSkill skill)
	{
		float result;
		if (skill.ele == Element.WOOD)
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
		return "목속성 회피율 증가";
	}
}
