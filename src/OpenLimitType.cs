public enum OpenLimitType
{
    /// <summary>
    /// Lock is -1, below None at 0, which an unset field takes.
    /// </summary>
    Lock           = -1, // 개방 안됨
    None           =  0, // 제한 없음
    Level          =  1, // 레벨 필요
    AreaClear      =  2, // 지역 클리어 필요
    Quest          =  3, // 퀘스트 받기 필요
    QuestClear     =  4, // 퀘스트 완료 필요
    Character      =  5, // 캐릭터 획득 필요
    Trophy         =  6, // 트로피 획득 필요
}
