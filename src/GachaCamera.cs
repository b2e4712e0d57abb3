/*
 * Makes this object follow another camera's position and aim at a target each physics step while
 * both are assigned. ResetCamAndTarget stops the following and puts it back at the pose captured
 * in Awake.
 */
using UnityEngine;

[Version("v4")]
public class GachaCamera : MonoBehaviour
{
    Vector3 orgPos;
    Quaternion orgRot;
    Transform cam;
    Transform target;

    Transform m_tr = null;
    public Transform tr
    {
        get
        {
            if (m_tr == null)
            {
                m_tr = transform;
            }
            return m_tr;
        }
    }

    void Awake()
    {
        orgPos = tr.position;
        orgRot = tr.rotation;
    }

    /// <summary>
    /// Runs on the physics step, not every frame. It does nothing until SetCamAndTarget has
    /// supplied both transforms.
    /// </summary>
    void FixedUpdate()
    {
        if (cam == null || target == null)
        {
            return;
        }

        tr.position = cam.position;
        tr.LookAt(target);
    }

    public void ResetCamAndTarget()
    {
        cam = null;
        target = null;
        tr.position = orgPos;
        tr.rotation = orgRot;
    }

    public void SetCamAndTarget(Transform cam, Transform target)
    {
        this.cam = cam;
        this.target = target;
    }
}
