/*
 * Component whose only behaviour is showing or hiding its GameObject through SetActive.
 */
using Galrarel;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleLose : MonoBehaviour
{
    public void SetActive(bool val)
    {
        gameObject.SetActive(val);
    }
}
