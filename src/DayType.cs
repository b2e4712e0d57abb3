/// <summary>
/// Day of the week for the week dungeons, numbered as the sheets hold it (Sunday 0).
/// </summary>
public enum DayType
{
    Sunday = 0,
    Monday,
    Tuesday,
    Wednesday,
    Thursday,
    Friday,
    Saturday,
}
