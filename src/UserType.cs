/// <summary>
/// User kinds numbered from 0 upward, five members in all.
/// </summary>
[Version("v4")]
public enum UserType {
    P = 0,
    G,
    F,
    M,
    I,
}
