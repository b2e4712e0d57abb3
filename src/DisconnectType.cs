/// <summary>
/// Why an account leaves: sent as its int value in disUserInfo's u_status. delete removes the
/// account for good.
/// </summary>
public enum DisconnectType
{
    None = 0,
    delete = 1,
}
