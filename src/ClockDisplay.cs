/// <summary>
/// Formats a countdown for a text that is refreshed every frame: the string is rebuilt only when
/// the whole second changes.
/// </summary>
public class ClockDisplay
{
	int last = int.MinValue;
	string text;

	public string Set(int seconds)
	{
		if (seconds != last || text == null)
		{
			last = seconds;
			text = ReefUtil.GetTimeString(seconds);
		}
		return text;
	}
}
