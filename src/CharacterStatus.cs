/// <summary>
/// A hero's seat state: ON while seated in a party, OFF once released; None when not told.
/// </summary>
public enum CharacterStatus
{
    None = -1,
    OFF = 0,
    ON = 1,
}
