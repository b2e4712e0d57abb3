using TMPro;
using UnityEngine;

/// <summary>
/// A mission of the expedition board: its rank, the time it takes or has left, and whether it is
/// under way, over or rewarded.
/// </summary>
public class UIExpeditionSlot : UISlot
{
	public TextMeshProUGUI rank;
	public TextMeshProUGUI time;
	public GameObject progressMark;
	public GameObject endMark;

	readonly ClockDisplay clock = new ClockDisplay();

	public Expedition expedition { get; private set; }

	public void SetExpedition(Expedition e)
	{
		expedition = e;
		gameObject.SetActive(e != null);
		if (e == null)
			return;
		rank.text = ((RankType)e.data.mission_rank).ToString();
		Show(progressMark, e.state == ExpeditionState.Progress);
		Show(endMark, e.state == ExpeditionState.End || e.state == ExpeditionState.Reward);
		Update();
	}

	void Update()
	{
		if (expedition != null)
			time.text = clock.Set(expedition.leftTime);
	}
}
