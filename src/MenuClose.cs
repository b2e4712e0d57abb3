using System;
using UnityEngine;

/// <summary>
/// The menu's close (back) button. A mode lobby or a full-screen popup sets what it does; the back
/// key reaches it through OnEscape after the popups.
/// </summary>
[Version("v4")]
public class MenuClose : MonoBehaviour
{
	static Action escape;

	public static void SetEscape(Action action)
	{
		escape = action;
	}

	public static Action GetEscape()
	{
		return escape;
	}

	/// <summary>
	/// Runs the set action; false when none is set.
	/// </summary>
	public static bool OnEscape()
	{
		if (escape == null) return false;
		escape();
		return true;
	}

	public void OnClick()
	{
		Galrarel.SoundControl.PlayFxs("23001", 1f);
		OnEscape();
	}

	void OnDestroy()
	{
		// The action belongs to the scene that set it.
		escape = null;
	}
}
