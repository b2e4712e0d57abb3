/// <summary>
/// Result effect kinds for growup, enhance and coremix outcomes.
/// </summary>
[Version("v4")]
public enum ResultEffectType
{
    Growup,
    Enhance,
    Coremix,
}
