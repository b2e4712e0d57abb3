/// <summary>
/// GetRecvDmg returns minus val when the incoming skill's element is WOOD, which lowers damage
/// taken from wood, and returns 0 for any other element.
/// </summary>
public class Option_11012 : BattleOption
{
	public Option_11012()
	{
	}

	public override float GetRecvDmg(BattlePlayer from, BattleSkill skill)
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
		return "목속성 데미지 감소";
	}
}
