/*
 * Restores the camera and target to their starting poses whenever the box is hidden. Awake
 * captures the cam and target transforms, and SetActive(false) puts them back before the object is
 * turned off, so the next showing starts from those poses. Either transform may be left unset and
 * is then ignored.
 */
using Galrarel;
using UnityEngine;

[Version("v4")]
public class GachaBox : MonoBehaviour
{
    public Transform effectLight;

    public Transform cam;
    public Transform target;

    Vector3 orgCamPos;
    Vector3 orgTargetPos;
    Quaternion orgCamRot;
    Quaternion orgTargetRot;

    void Awake()
    {
        if (cam != null)
        {
            orgCamPos = cam.position;
            orgCamRot = cam.rotation;
        }
        if (target != null)
        {
            orgTargetPos = target.position;
            orgTargetRot = target.rotation;
        }
    }

    void ResetPosAndRotation()
    {
        if (cam != null)
        {
            cam.position = orgCamPos;
            cam.rotation = orgCamRot;
        }
        if (target != null)
        {
            target.position = orgTargetPos;
            target.rotation = orgTargetRot;
        }
    }

    public void SetActive(bool val)
    {
        // The reset runs before deactivation, so it still applies while the object is active.
        if (val == false)
        {
            ResetPosAndRotation();
        }

        gameObject.SetActive(val);
    }
}
