/// <summary>
/// Who commands a side: the player, or the AI.
/// </summary>
public enum ControlType
{
    Manual = 0,
    Auto,
}
