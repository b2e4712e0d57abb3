using UnityEngine;

/// <summary>
/// Full-screen ads and the loading screens shown while a battle or lobby loads. No ad service is
/// part of this build, so each call only goes to the log; none of them blocks the caller.
/// </summary>
[Version("v4")]
public static class AdManager
{
	/// <summary>
	/// An ad, e.g. when the opening battle starts.
	/// </summary>
	public static void Show()
	{
		Debug.Log("ad : show");
	}

	/// <summary>
	/// The loading screen with a game tip (week dungeon lobby and battle).
	/// </summary>
	public static void ShowTip()
	{
		Debug.Log("ad : tip");
	}

	/// <summary>
	/// The loading screen alone, without an ad (boss battles).
	/// </summary>
	public static void ShowOnlyLoading()
	{
		Debug.Log("ad : loading");
	}
}
