using UnityEngine;

/// <summary>
/// A weapon model, one per job, that the character viewer hangs on a hero's weapon bone.
/// </summary>
public class Weapon : MonoBehaviour
{
}
