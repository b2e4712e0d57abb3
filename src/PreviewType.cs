/// <summary>
/// Preview kinds; Growup is an alias sharing Rune's value, 3.
/// </summary>
[Version("v4")]
public enum PreviewType
{
    Member,
    Soul,
    Result,
    Rune,
    Growup = Rune,
}
