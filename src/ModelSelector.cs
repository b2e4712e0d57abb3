using UnityEngine;

/// <summary>
/// Shows one of a model's variants (its children under the selector) and hides the others.
/// </summary>
public class ModelSelector : MonoBehaviour
{
    public int selected;

    public void Select(int index)
    {
        selected = index;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }
}
