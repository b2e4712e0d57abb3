/// <summary>
/// How a skill reaches its target: a hit in reach, or a thrown object (SkillData.attackType).
/// </summary>
public enum AttackType
{
    normal = 0,
    throwobject = 1,
}
