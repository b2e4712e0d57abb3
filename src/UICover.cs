using UnityEngine;

/// <summary>
/// The dimming cover of PopupLayer and SystemLayer: a child of the layer that the layer enables and
/// moves just under the topmost popup, so taps do not reach the popups below.
/// </summary>
[Version("v4")]
public class UICover : MonoBehaviour
{
}
