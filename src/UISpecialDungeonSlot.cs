using TMPro;
using UnityEngine;

/// <summary>
/// A special dungeon of the special lobby: its name; the chosen one pops up, the others dim while
/// one is chosen. A tap reports OnClickSlot(slot) to the lobby.
/// </summary>
public class UISpecialDungeonSlot : UISlot
{
	public TextMeshProUGUI dungeonName;
	public CanvasGroup canvas;
	public float time = 0.2f;

	SpecialDungeonInfo m_info;
	public SpecialDungeonInfo info
	{
		get { return m_info; }
		set
		{
			m_info = value;
			dungeonName.text = Galrarel.GameString.GetName("special", value.dno);
		}
	}

	public void SetOn(bool on)
	{
		canvas.alpha = on ? 1f : 0.5f;
		selected = false;
		transform.localScale = Vector3.one;
	}

	public void OnClickEffect()
	{
		canvas.alpha = 1f;
		selected = true;
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.one * 1.1f, time).setEase(LeanTweenType.easeOutQuart);
	}
}
