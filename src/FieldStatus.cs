/// <summary>
/// A field's state as the server keeps it; sent and read as its number.
/// </summary>
public enum FieldStatus
{
    None = 0,
    Open,
    Clear,
}
