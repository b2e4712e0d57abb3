using System.Collections;

/// <summary>
/// Event tracking. Initialize (once, in the patch scene's Init) makes the tracker that receives the
/// events; events sent before that are dropped.
/// </summary>
[Version("v4")]
public static class Tracker
{
	static ReefTracker tracker;

	public static IEnumerator Initialize<T>() where T : ReefTracker, new()
	{
		if (tracker == null) {
			tracker = new T();
		}
		yield return null;
	}

	public static void Send(string action)
	{
		if (tracker == null) {
			return;
		}
		tracker.Send(action);
	}
}
