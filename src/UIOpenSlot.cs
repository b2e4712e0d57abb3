using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Shared part of the world and field cells: the name, the lock while closed, the clear mark,
/// the current mark, and the open and clear effects the select popups wait on.
/// </summary>
public class UIOpenSlot : UISlot
{
	public TextMeshProUGUI title;
	public GameObject lockMark;
	public GameObject clearMark;
	public float effectTime = 0.5f;

	protected void Set(string name, bool open, bool clear)
	{
		title.text = name;
		lockMark.SetActive(!open);
		clearMark.SetActive(clear);
	}

	/// <summary>
	/// The lock shrinks away.
	/// </summary>
	public IEnumerator SetOpen()
	{
		lockMark.SetActive(true);
		lockMark.transform.localScale = Vector3.one;
		yield return ScaleTo(lockMark, Vector3.zero, effectTime);
		lockMark.SetActive(false);
		lockMark.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// The clear mark drops onto the cell.
	/// </summary>
	public IEnumerator SetClear()
	{
		clearMark.SetActive(true);
		clearMark.transform.localScale = Vector3.one * 2f;
		yield return ScaleTo(clearMark, Vector3.one, effectTime);
	}
}
