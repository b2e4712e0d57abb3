/*
 * Wraps showing and hiding the box object and exposes its effect light transform.
 */
using UnityEngine;

public class OpeningBox : MonoBehaviour
{
    public Transform effectLight;

    public void SetActive(bool val)
    {
        gameObject.SetActive(val);
    }
}
