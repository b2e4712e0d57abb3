[Version("v4")]
public enum NoticeBannerType
{
    /// <summary>
    /// Only 2 and 3 are named; 0 matches no banner type.
    /// </summary>
    ListMedium = 2, // 리스트 중간 아이콘
    PageBig    = 3, // 페이지 큰 아이콘
}
