using UnityEngine;

/// <summary>
/// The model variants a character prefab carries (models[0] is variant 1, and so on): Select shows
/// one and hides the others. A character with a single model has none and ignores it.
/// </summary>
[Version("v4")]
public class ModelSelector : MonoBehaviour
{
	public GameObject[] models;

	public void Select(int no)
	{
		if (models == null) return;
		for (int i = 0; i < models.Length; i++)
		{
			if (models[i] != null) models[i].SetActive(i == no - 1);
		}
	}
}
