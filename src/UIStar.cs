using UnityEngine;

/// <summary>
/// A row of stars: the first val of them are lit.
/// </summary>
public class UIStar : MonoBehaviour
{
	public GameObject[] stars;

	int m_val;
	public int val
	{
		get { return m_val; }
		set
		{
			m_val = value;
			for (int i = 0; i < stars.Length; i++)
				stars[i].SetActive(i < value);
		}
	}
}
