/// <summary>
/// Player actions worth tracking, such as a tapped banner ("event_banner_no:3").
/// </summary>
[Version("v4")]
public static class ActionTracker
{
	public static void Send(string action)
	{
		Tracker.Send(action);
	}
}
