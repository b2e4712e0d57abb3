using UnityEngine;

/// <summary>
/// Shows one of a model's variants: the variant numbered no (from 1) among the children of the model's
/// body, the others hidden.
/// </summary>
public class ModelSelector : MonoBehaviour
{
	public int selected;

	public void Select(int no)
	{
		selected = no;
		Transform body = transform.childCount > 0 ? transform.GetChild(0) : transform;
		for (int i = 0; i < body.childCount; i++)
			body.GetChild(i).gameObject.SetActive(body.childCount < 2 || i == no - 1);
	}
}
