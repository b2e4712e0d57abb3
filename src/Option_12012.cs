/// <summary>
/// GetRecvDmg returns val when the incoming skill's element is FIRE, which raises damage taken from
/// fire, and returns 0 for any other element.
/// </summary>
public class Option_12012 : BattleOption
{
	public Option_12012()
	{
	}

	public override float GetRecvDmg(BattlePlayer from, BattleSkill skill)
	{
		float result;
		if (skill.ele == Element.FIRE)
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
		return "화속성 피격 데미지 증가";
	}
}
