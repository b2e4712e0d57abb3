public enum UserStatus
{
    /// <summary>
    /// BLOCK is 0, so an unset status reads as blocked.
    /// </summary>
    BLOCK = 0, // 차단됨
    OK = 1,    // 사용중
}
