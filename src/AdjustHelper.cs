using UnityEngine;

/// <summary>
/// Reports to the attribution service (Adjust, set by ReefSettings.adjust_environment). The service
/// itself is not part of this build, so the reports go to the log.
/// </summary>
[Version("v4")]
public static class AdjustHelper
{
	/// <summary>
	/// A purchase's revenue in its store currency, e.g. (1200, "JPY").
	/// </summary>
	public static void SetRevenue(decimal price, string currency)
	{
		Debug.Log(string.Format("adjust revenue : {0} {1} ({2})", price, currency, ReefSettings.adjust_environment));
	}
}
