/// <summary>
/// Party kinds, with all as 0 followed by normal, tower, colosseum and expedition as 1 to 4.
/// </summary>
public enum PartyType
{
    all = 0,
    normal,
    tower,
    colosseum,
    expedition
}
