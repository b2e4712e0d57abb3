/// <summary>
/// How a change of hp shown over a fighter is drawn: the damage of a lasting effect, or of a skill.
/// </summary>
public enum DamageTextType
{
    skill = 0,
    poison,
}
