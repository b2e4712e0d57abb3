/// <summary>
/// Skill action kinds, with none at -1 and attack at 0 up to bossskill at 4.
/// </summary>
public enum SkillAction
{
    none = -1,
    attack = 0,
    magic = 1,
    skill = 2,
    mainskill = 3,
    bossskill = 4,
}
