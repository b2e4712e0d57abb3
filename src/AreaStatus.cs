/// <summary>
/// An area's state as the server keeps it; sent and read as its number.
/// </summary>
public enum AreaStatus
{
    None = 0,
    Open,
    Clear,
}
