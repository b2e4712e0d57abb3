/// <summary>
/// Battle camera mode kept in ReefPrefs; normal (0) is the default and the fallback.
/// </summary>
public enum BattleCameraType
{
    normal = 0,
    top_fix = 1,
}
