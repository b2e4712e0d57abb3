using UnityEngine;

/// <summary>
/// The forced tutorial's cover (prefab "tutorial locker N"): it blocks every tap except on the
/// button the current step points at. The tutorial manager holds it and shows or hides it.
/// </summary>
[Version("v4")]
public class TutorialLocker : MonoBehaviour
{
	void Awake()
	{
		// It lives across scene loads until the tutorial manager drops it.
		DontDestroyOnLoad(gameObject);
	}
}
