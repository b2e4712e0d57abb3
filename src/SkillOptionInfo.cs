/// <summary>
/// An option a skill carries (SkillDetailData opt1, opt2): the condition row no, with the
/// skill's attack type; SkillDetailData fills active and the value's pattern.
/// </summary>
public class SkillOptionInfo : OptionInfo
{
    public int attackType;

    public SkillOptionInfo(int no, int attackType)
        : base(no)
    {
        this.attackType = attackType;
    }
}
