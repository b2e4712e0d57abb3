/// <summary>
/// How a battle ended. Win is 2 and Lose 3, the server's own status numbers, so the week dungeon
/// sends the value as it is.
/// </summary>
public enum BattleResultType
{
    None = 0,
    Win = 2,
    Lose = 3,
    Giveup = 4,
}
