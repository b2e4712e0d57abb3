[Version("v4")]
public enum PartyStatus
{
    /// <summary>
    /// LOCK is 0, so an unset status reads as locked.
    /// </summary>
    LOCK = 0, // 잠김
    OPEN,     // 열림
}
