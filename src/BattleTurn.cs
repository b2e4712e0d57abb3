/*
 * Groups the enums that describe battle skills and options: what a skill does, how wide it
 * reaches, which side it targets, the reaction it causes, where an option comes from, whom it
 * affects, and an offset point.
 */
#region 전투 관련 enum
public enum SkillKind
{
    attack = 1,
    heal = 2,
    rebirth = 3,
    buff = 4,
    debuff = 5,
    status = 6
};

public enum SkillRange
{
    single = 1,
    line = 2,
    all = 3
};

public enum SkillTarget
{
    self= 1,//자기
    ally = 2,//아군
    enemy = 3,//적군
    all = 4//혼합
}

public enum SkillDamage {
    none = 0,
    attacked = 1,
    attacked_strong = 2,
    attacked_super = 3,
    getbuff = 4,
    die = 5,
}

public enum OptionType
{
    skill =1,
    global=2,
    weapon=3,
    rune=4,
    TP=5,
    passive = 6,
    leader=7
}

public enum OptionTargetType
{
    me = 1,
    ally,
    enemy,
    all,
    skillTarget
}

public enum OffsetType
{
    root,
    body,
    head
}

#endregion
