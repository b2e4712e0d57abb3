/// <summary>
/// Two list modes: selecting an entry or checking entries.
/// </summary>
[Version("v4")]
public enum ListMode
{
    Select,
    Check
}
