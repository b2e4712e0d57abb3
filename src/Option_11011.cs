/// <summary>
/// GetRecvDmg returns minus val when the incoming skill's element is WATER, which lowers damage
/// taken from water, and returns 0 for any other element.
/// </summary>
public class Option_11011 : BattleOption
{
	public Option_11011()
	{
	}

	public override float GetRecvDmg(BattlePlayer from, BattleSkill skill)
	{
		float result;
		if (skill.ele == Element.WATER)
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
		return "수속성 데미지 감소";
	}
}
