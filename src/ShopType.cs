/// <summary>
/// Shop kinds: the general shops use 1 to 7, while colosseum, retry, week and special shops use
/// 90001 to 90003 and 90005.
/// </summary>
public enum ShopType
{
    None       = 0,
    Gacha      = 1,
    Consume    = 2,
    Ap         = 3,
    Gold       = 4,
    Tp         = 5,
    Package    = 6,
    Etc        = 7,

    Colosseum  = 90001, // 콜로세움
    Retry      = 90002, // 구원
    Week       = 90003, // 재화
    Special    = 90005, // 특수던전
}
