/// <summary>
/// Battle AI setting kept in ReefPrefs as an int (default 1) and handed to the ally team. No
/// code names a value, so none is declared.
/// </summary>
public enum BattleAi
{
}
