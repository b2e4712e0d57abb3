public enum ShopItemTagType
{
    NONE,          // TAG없음
    HIT,           // 히트
    RECOMMEND,     // 추천
    DISCOUNT,      // 할인
}
