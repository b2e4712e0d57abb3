public enum RuneStatus
{
    /// <summary>
    /// DELETE is 0, so an unset status reads as deleted.
    /// </summary>
    DELETE = 0, // 삭제됨
    ON,         // 획득 미착용
    EQUIP,      // 착용
}
