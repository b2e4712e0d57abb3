/// <summary>
/// The day of the month of the last server sync (InitGame sets it from RealTime), so a later check
/// can tell whether the day has changed since.
/// </summary>
[Version("v4")]
public static class DayCheck
{
	public static int day { get; private set; }

	public static void SetDay(int d)
	{
		day = d;
	}
}
