using System.Collections;
using UnityEngine;

/// <summary>
/// The instant box opening: the model of the box grade (index) shakes open over time seconds;
/// the caller waits on BoxOpen.
/// </summary>
public class UIBoxOpenningEffect : MonoBehaviour
{
	public GameObject[] boxes;
	public float time = 1.5f;

	public IEnumerator BoxOpen(int index)
	{
		for (int i = 0; i < boxes.Length; i++)
			boxes[i].SetActive(i == index);
		bool done = false;
		LeanTween.value(gameObject, 0f, 1f, time).setOnComplete(() => done = true);
		while (!done)
			yield return null;
	}
}
