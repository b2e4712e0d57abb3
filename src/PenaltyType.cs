/// <summary>
/// Penalty kinds with fixed codes 40001 to 40012 in order: stat reductions, chaos, damage each
/// turn, and seals on items, guarding, attacks, skills, heals, rebirth and continuing.
/// </summary>
[Version("v4")]
public enum PenaltyType
{
    ATK_DOWN        = 40001,
    HP_DOWN         = 40002,
    STAT_DOWN       = 40003,
    CHAOS           = 40004,
    TURN_DAMAGE     = 40005,
    SEAL_ITEM       = 40006,
    SEAL_GUARD      = 40007,
    SEAL_ATTACK     = 40008,
    SEAL_SKILL      = 40009,
    SEAL_HEAL       = 40010,
    SEAL_REBIRTH    = 40011,
    SEAL_CONTINUE   = 40012,
}
