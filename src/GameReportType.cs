/// <summary>
/// What a GameReporter report counts. The numbers shared with RelayQuestType are kept equal,
/// since GameReporter casts one to the other; the kinds no relay quest follows start at 101.
/// </summary>
public enum GameReportType
{
    None = 0,
    BattleClear = 1,
    WeekDungeonClear = 2,
    Grow = 6,
    Rankup = 8,
    Craft = 9,
    UseBattleItem = 10,
    SkillUp = 12,
    Rune = 13,
    SellItem = 14,
    AbilityUp = 16,
    Expedition = 101,
    Gacha,
    Enhance,
    PlayerLevel,
    Login,
    UseSpecialShop,
    BoxOpen,
    TowerClearFloor,
    DayAchieve,
    WeekAchieve,
    MonthAchieve,
}
