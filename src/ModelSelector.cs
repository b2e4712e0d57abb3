using UnityEngine;

/// <summary>
/// Shows one of a model's variants (the children under the selector) and hides the others.
/// </summary>
public class ModelSelector : MonoBehaviour
{
    public void Select(int index)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }
}
