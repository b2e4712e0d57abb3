using TMPro;
using UnityEngine;

/// <summary>
/// A weekday of the week dungeon lobby (day): lit on today, where it also shows the entries left
/// and the price of another entry; the other days are dimmed. A tap reports
/// OnClickWeekSlot(slot) to the lobby.
/// </summary>
public class UIWeekSlot : UISlot
{
	public DayType day;
	public GameObject todayMark;
	public TextMeshProUGUI count;
	public TextMeshProUGUI price;
	public CanvasGroup canvas;

	void Awake()
	{
		onClick = s => UIOwner.Report(this, this, "OnClickWeekSlot");
	}

	public void SetWeekInfo(SecInt today, SecInt count, int enterCost)
	{
		bool isToday = (int)day == today;
		todayMark.SetActive(isToday);
		canvas.alpha = isToday ? 1f : 0.5f;
		SetText(this.count, isToday ? ((int)count).ToString() : null);
		SetText(price, isToday ? enterCost.ToString() : null);
	}
}
