public enum WorldStatus
{
    /// <summary>
    /// Lock is 0, the default; Clear is 2.
    /// </summary>
    Lock, // 잠김
    Open, // 열림
    Clear // 완료 됨
}
