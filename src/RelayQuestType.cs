[Version("v4")]
public enum RelayQuestType
{
    /// <summary>
    /// Every code is explicit and runs 0 to 16 without gaps, so reordering or inserting members
    /// does not change existing codes; None is 0.
    /// </summary>
    None                = 0,
    BattleClear         = 1,    // 배틀 클리어
    WeekDungeonClear    = 2,    // 이벤트 던전(재화던전) 클리어
    ColosseumTry        = 3,    // 콜로세움 시도
    TowerClear          = 4,    // 타워 클리어
    BuyItem             = 5,    // 상점 아이템 구매 (마일리지 제외)
    Grow                = 6,    // 육성
    CoreMix             = 7,    // 혼합
    RankUp              = 8,    // 랭크 업
    Craft               = 9,    // 제작
    UseBattleItem       = 10,   // 배틀 아이템 사용
    TargetBattleClear   = 11,   // 타겟 배틀 클리어
    SkillUp             = 12,   // 스킬 강화
    Rune                = 13,   // 룬 장착
    SellItem            = 14,   // 아이템 판매
    SpecialClear        = 15,   // 특수 던전 클리어
    AbilityUp           = 16,   // 스탯 강화
}
