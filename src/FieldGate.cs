using UnityEngine;

/// <summary>
/// The gates of a cell map that lead on to the next cell.
/// </summary>
[Version("v4")]
public class FieldGate : MonoBehaviour
{
}
