/// <summary>
/// Integer constants 10001 to 10005 for titan, gold, AP, item and package entries.
/// </summary>
public static class Shop {
    public const int TITAN      = 10001;
    public const int GOLD       = 10002;
    public const int AP         = 10003;
    public const int ITEM       = 10004;
    public const int PACKAGE    = 10005;
}
