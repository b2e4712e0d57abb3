/// <summary>
/// The animator's "State" numbers of a fighter's clips (the same numbers FactoryCharacter sets).
/// </summary>
public enum AniNo
{
    Idle = 2,
    FieldAttack = 4,
    Win = 5,
    Lose = 6,
    Run = 102,
    Attack = 103,
    Avoid = 105,
    Damage = 202,
    Death = 204,
    Guard = 205,
    Snare = 401,
    Rebirth = 403,
    Boss = 404,
}
