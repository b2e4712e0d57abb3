public enum ItemStatus
{
    /// <summary>
    /// DELETE is 0, so an unset ItemStatus reads as deleted.
    /// </summary>
    DELETE = 0, // 삭제됨
    ON,         // 판매중
}
