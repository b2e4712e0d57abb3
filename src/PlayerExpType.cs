/// <summary>
/// Sources of player experience with fixed codes 0 to 23, covering login, area progress, periodic
/// achievements, dungeon and tower clears, box grades and expeditions.
/// </summary>
public enum PlayerExpType
{
    NONE            = 0,
    LOGIN           = 1,
    AREA_MISSION    = 2,
    AREA_OPEN       = 3,
    AREA_CLEAR      = 4,
    ACHIEVE_DAY     = 5,
    ACHIEVE_WEEK    = 6,
    ACHIEVE_MONTH   = 7,
    WEEK_DUNGEON    = 8,
    TOWER_CLEAR     = 9,
    BOX_WOOD        = 10,
    BOX_NORMAL      = 11,
    BOX_COIN        = 12,
    BOX_BRONZE      = 13,
    BOX_SILVER      = 14,
    BOX_GOLD        = 15,
    BOX_PLATINUM    = 16,
    BOX_TITAN       = 17,
    /// <summary>
    /// The suffix is not the value: EXPEDITION_1 is 18 and EXPEDITION_12 is 23.
    /// </summary>
    EXPEDITION_1    = 18,
    EXPEDITION_2    = 19,
    EXPEDITION_3    = 20,
    EXPEDITION_6    = 21,
    EXPEDITION_8    = 22,
    EXPEDITION_12   = 23,
}
