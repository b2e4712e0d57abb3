/// <summary>
/// A skill at a level, as a fighter brings it into battle: its SkillSheet and SkillDetailSheet
/// rows, and the power its level gives along the detail's pattern.
/// </summary>
public class Skill
{
    public readonly int no;
    public readonly int level;
    public readonly SkillData data;
    public readonly SkillDetailData detail;

    public Skill(int no, int level)
    {
        this.no = no;
        this.level = level < 1 ? 1 : level;
        data = SkillSheet.sheet.GetItem(no);
        detail = SkillDetailSheet.sheet.GetItem(no);
    }

    /// <summary>
    /// The skill's multiplier of the user's atk.
    /// </summary>
    public float power
    {
        get { return detail == null ? 1f : Pattern.Compute(detail.atk_pattern, level, detail.atk_w, detail.atk, 1); }
    }
}
