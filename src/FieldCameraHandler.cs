using UnityEngine;

/// <summary>
/// The touch area that turns the field camera; the field shows it only while a cell can be walked.
/// </summary>
[Version("v4")]
public class FieldCameraHandler : MonoBehaviour
{
}
