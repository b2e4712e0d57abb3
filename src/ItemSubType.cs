public enum ItemSubType
{
    EXP_RATE = 1, // 경험치 배율 업
    GOLD_RATE = 2, // 골드획득 배율 업
    AP_SCROLL = 3, // AP충전 배율 업
    GOLD_SCROLL = 4, // 골드충전 배율 업
    PEXP_SCROLL = 5, // PEXP충전 배율 업
    TP_SCROLL = 6, // TP증가 배율 업

    /// <summary>
    /// Values 7 to 15 are unassigned and have no name.
    /// </summary>
    EXPEDITION_TIMESHORT = 16, // 원정 소요시간 감소
    INSTANT_BOX = 17, // 보상 보따리 즉시 오픈
}
