/// <summary>
/// GetEva returns val when the incoming skill's opt1 or opt2 is non-null and has number 12015,
/// 12020 or 12021, and returns 0 otherwise; opt1 is checked first, but both branches give the same
/// result.
/// </summary>
public class Ability_21014 : PassiveOption
{
	public Ability_21014()
	{
	}

	public override float GetEva(BattleSkill skill)
	{
		float result;
		if (skill.opt1 != null && (skill.opt1.no == 12015 || skill.opt1.no == 12020 || skill.opt1.no == 12021))
		{
			result = this.val;
		}
		else if (skill.opt2 != null && (skill.opt2.no == 12015 || skill.opt2.no == 12020 || skill.opt2.no == 12021))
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
		return "마비, 혼란, 저주 저항력 증가";
	}
}
