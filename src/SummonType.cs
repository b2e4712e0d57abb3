/// <summary>
/// Summon kinds; All is 3, which equals Enable and Disable combined bitwise.
/// </summary>
public enum SummonType
{
    Enable      = 1,
    Disable     = 2,
    All         = 3,
}
