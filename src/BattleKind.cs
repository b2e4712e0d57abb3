/// <summary>
/// What a battle is fought for; Boss battles play the boss intro.
/// </summary>
public enum BattleKind
{
    Normal = 0,
    Boss,
    Tower,
    Week,
    Colosseum,
    Special,
    WorldBoss,
}
