/// <summary>
/// Currency kinds starting from NONE at 0, plus RewardType, whose reward kinds are numbered from 1.
/// </summary>
public enum MoneyType
{
    NONE,
    AP,
    GOLD,
    FP,
    TITAN,
    CASH,
    SEARCH_POINT,
    SEARCH_RESET_POINT,
    MILEAGE
}

public enum RewardType
{
    Item = 1,
    Character = 2,
    Stone = 3,
    Pet = 4
}
