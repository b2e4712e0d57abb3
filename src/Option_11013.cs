/// <summary>
/// GetSendDmg returns val when the target's own element is FIRE; the element of the skill used is
/// not checked, and any other target element gives 0.
/// </summary>
public class Option_11013 : BattleOption
{
	public Option_11013()
	{
	}

	public override float GetSendDmg(BattlePlayer to, BattleSkill skill)
	{
		float result;
		if (to.ele == Element.FIRE)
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
		return "화속성 데미지 증가";
	}
}
