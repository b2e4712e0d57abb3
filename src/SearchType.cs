public enum SearchType
{
    /// <summary>
    /// Starts at 1; 0 matches no search type.
    /// </summary>
    Named   = 1, // 네임드
    Peddler = 2, // 떠돌이
    Event   = 3, // 이벤트
    Normal  = 4, // 일반
    Boss    = 5, // 대
}
