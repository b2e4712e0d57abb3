/// <summary>
/// One hit of a skill on one target, worked out before the action plays: the amount (negative
/// for a heal), the critical level (0 for none), whether it misses, whether the skill's options
/// ride on it, and how the target reacts.
/// </summary>
public class SkillAttackInfo
{
    public BattleSkill skill;
    public BattlePlayer player;
    public BattlePlayer target;
    public int damage;
    public int crit;
    public bool miss;
    public bool option;
    public SkillDamage damageAction;

    public SkillAttackInfo(BattleSkill skill, BattlePlayer player, BattlePlayer target, int damage, int crit, bool miss, bool option, SkillDamage damageAction)
    {
        this.skill = skill;
        this.player = player;
        this.target = target;
        this.damage = damage;
        this.crit = crit;
        this.miss = miss;
        this.option = option;
        this.damageAction = damageAction;
    }
}
