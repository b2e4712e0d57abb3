/// <summary>
/// GetRecvDmg returns val when the incoming skill's element is WOOD, which raises damage taken from
/// wood, and returns 0 for any other element.
/// </summary>
public class Option_12014 : BattleOption
{
	public Option_12014()
	{
	}

	public override float GetRecvDmg(BattlePlayer from, BattleSkill skill)
	{
		float result;
		if (skill.ele == Element.WOOD)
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
		return "목속성 피격 데미지 증가";
	}
}
