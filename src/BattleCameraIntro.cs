using UnityEngine;

/// <summary>
/// The camera rig that flies the opening shot; the battle waits for its animator's clip to end.
/// </summary>
public class BattleCameraIntro : MonoBehaviour
{
    public Animator animator;
}
