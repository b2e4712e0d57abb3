using UnityEngine;

/// <summary>
/// The points of a cell map where the party stands; the field finds it once the map is active.
/// </summary>
[Version("v4")]
public class FieldPoint : MonoBehaviour
{
}
