using UnityEngine;
using Galrarel;

[Version("v4")]
public class OnlyAndroid : MonoBehaviour
{
    void Awake()
    {
#if UNITY_ANDROID
#else
        gameObject.SetActive(false);
#endif
    }
}
