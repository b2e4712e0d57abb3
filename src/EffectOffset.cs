using UnityEngine;

/// <summary>
/// A part of an effect that sits at an offset from the character it plays on, the offset growing
/// with the character's size.
/// </summary>
public class EffectOffset : MonoBehaviour
{
    public Vector3 offset;

    public void Init(Transform target)
    {
        transform.position = target.position + Vector3.Scale(offset, target.localScale);
    }
}
