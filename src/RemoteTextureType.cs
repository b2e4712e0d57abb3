/// <summary>
/// Remote texture kinds: Gacha, Event and Noti.
/// </summary>
public enum RemoteTextureType
{
    Gacha,
    Event,
    Noti
}
