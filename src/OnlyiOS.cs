using UnityEngine;
using Galrarel;

[Version("v4")]
public class OnlyiOS : MonoBehaviour
{
    void Awake()
    {
#if UNITY_IOS
#else
        gameObject.SetActive(false);
        enabled = false;
#endif
    }
}
