public enum UserLabType
{
    /// <summary>
    /// Starts at 1; 0 matches no lab type.
    /// </summary>
    Member = 1,         // 소유영웅 보유 수량        
    Party = 2,          // 파티 슬롯 오픈 수량
    Inven = 3,          // 보관함 총 용량 초과
    BattleItem = 4,     // 보유중인 아이템 소지 수량 초과
    BattleItemCount = 5 // 배틀 아이템 창 하단 / 배틀에 입장시 이미 배틀 아이템을 쓸 수 있는 하나가 돼버림.
}
