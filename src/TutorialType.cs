[Version("v4")]
public enum TutorialType {
    Party,          // 파티
    NormalBattle,   // 일반 전투
    BoxOpen,        // 상자 열기
    Gacha,          // 소환
    ExpeditionStart,// 원정 .. 출발
    ExpeditionEnd,  // 원정 완료
    Grow,           // 캐릭터 강화
    Rankup,         // 캐릭터 진급
    /// <summary>
    /// None is 8, last by position; Party at 0 is the default, not None.
    /// </summary>
    None,           // TutorialCntRewards 클라에서 99 에 날아온 경우 임시 처리
}
