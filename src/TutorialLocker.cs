using UnityEngine;

/// <summary>
/// The screen cover a forced tutorial puts over the UI (prefab "tutorial locker N"); while it is
/// up, only the step the tutorial points at can be tapped.
/// </summary>
public class TutorialLocker : MonoBehaviour
{
}
