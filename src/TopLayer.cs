/*
 * Top bar whose visibility is a counter rather than a flag, so nested hide and show calls balance
 * out. Showing plays its motion forward. Hiding rewinds the motion and deactivates the bar when
 * the rewind ends, or deactivates at once if there is no motion.
 */
using UnityEngine;

[Version("v4")]
public class TopLayer : MonoBehaviour
{
	/// <summary>
	/// Visibility counter that starts at 1 in Awake. For example, two hides bring it to -1, and one
	/// show brings it back only to 0, which is still hidden.
	/// </summary>
	int	_observer;

	public UIMotion motion;

	void Awake()
	{
        if (_observer == 0) _observer = 1;
		if (motion != null) motion.SetPlay();
	}

	public void SetActive(bool val)
	{
		_observer += val ? 1 : -1;
		if (isActive) {
			gameObject.SetActive(true);
			if (motion != null) motion.Play(0f);
		}
		else {
			if (motion != null) {
				motion.onRewindEnd = (name) =>
				{
					gameObject.SetActive(false);
					// Deactivates the bar once the rewind has finished, so the exit animation can
					// be seen.
					return false;
				};
				motion.Rewind(0f);
			}
			else {
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The bar's user button opens the profile.
	/// </summary>
	public void OnClickUserInfo()
	{
		PopupUserInfo.ShowPopup();
	}

	public bool isActive {
		get {
			return (_observer > 0);
		}
	}
}
