using UnityEngine;

/// <summary>
/// The part of the screen that full-screen views (the web view) may cover, in pixels from the top
/// left: the whole screen on the devices this build targets.
/// </summary>
[Version("v4")]
public class SafeArea
{
	public Rect rect
	{
		get
		{
			return new Rect(0, 0, Screen.width, Screen.height);
		}
	}
}
