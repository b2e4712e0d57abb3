/// <summary>
/// GetRecvDmg returns val when the incoming skill's element is WATER, which raises damage taken
/// from water, and returns 0 for any other element.
/// </summary>
public class Option_12013 : BattleOption
{
	public Option_12013()
	{
	}

	public override float GetRecvDmg(BattlePlayer from, BattleSkill skill)
	{
		float result;
		if (skill.ele == Element.WATER)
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
		return "수속성 피격 데미지 증가";
	}
}
