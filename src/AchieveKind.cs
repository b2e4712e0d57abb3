/// <summary>
/// The kind of count an achievement follows (AchieveInfoData.kind holds its number).
/// </summary>
public enum AchieveKind
{
    None = 0,
    AreaClear,
    RankUp,
    Enhance,
    TryCraft,
    UseBattelItem,
    SkillUp,
    AbilityLevelUp,
    Login,
    PlayerLevel,
    UseSpecialShop,
    WeekDungeonClear,
    BoxOpen,
    Gacha,
    Expedition,
    TowerClearFloor,
    DayAchieve,
    WeekAchieve,
    MonthAchieve,
}
