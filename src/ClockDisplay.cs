/// <summary>
/// Formats a countdown for a text that is refreshed every frame: the string is rebuilt only when
/// the whole second changes. A part second counts as a whole one, so 0:00:00 shows only at the end.
/// </summary>
public class ClockDisplay
{
	int last = int.MinValue;
	string text;

	public string Set(float time)
	{
		int seconds = UnityEngine.Mathf.CeilToInt(time);
		if (seconds != last || text == null)
		{
			last = seconds;
			text = ReefUtil.GetTimeString(seconds);
		}
		return text;
	}
}
