/// <summary>
/// Operating system codes with explicit values, Android as 11 and iOS as 12.
/// </summary>
public enum OsType {
    Android = 11,
    iOS     = 12,
}
