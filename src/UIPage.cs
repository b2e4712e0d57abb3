using TMPro;
using UnityEngine;

/// <summary>
/// Page dots under a paged view: one dot per page, the current one lit, and "page / pages".
/// Pages are counted from 0.
/// </summary>
public class UIPage : MonoBehaviour
{
	public GameObject[] dots;
	public TextMeshProUGUI text;

	int maxPage;
	int page;

	public void SetMaxPage(int count)
	{
		maxPage = count;
		Refresh();
	}

	public void SetPage(int index)
	{
		page = index;
		Refresh();
	}

	void Refresh()
	{
		for (int i = 0; i < dots.Length; i++)
		{
			dots[i].SetActive(i < maxPage);
			dots[i].transform.localScale = i == page ? Vector3.one * 1.5f : Vector3.one;
		}
		text.text = string.Format("{0} / {1}", page + 1, maxPage);
	}
}
