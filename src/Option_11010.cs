/// <summary>
/// GetRecvDmg returns minus val when the incoming skill's element is FIRE, which lowers damage
/// taken from fire, and returns 0 for any other element.
/// </summary>
public class Option_11010 : BattleOption
{
	public Option_11010()
	{
	}

	public override float GetRecvDmg(BattlePlayer from, BattleSkill skill)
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
		return "화속성 데미지 감소";
	}
}
