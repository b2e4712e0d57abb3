/// <summary>
/// Top-level menu content kinds: menu, battle, shop, event and member.
/// </summary>
[Version("v4")]
public enum MenuContentsType
{
    Menu,
    Battle,
    Shop,
    Event,
    Member
}
