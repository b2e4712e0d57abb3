using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A quest of the relay: its reward item and count; done once the relay has passed it, open
/// with its progress while it is the next one, locked after. The reward and unlock effects run
/// over frames and end when the caller's wait on them ends.
/// </summary>
public class UIRelayQuestSlot : UISlot
{
	public Image icon;
	public TextMeshProUGUI count;
	public TextMeshProUGUI progress;
	public GameObject doneMark;
	public GameObject lockMark;
	public float effectTime = 0.5f;

	public RelayQuestData data { get; private set; }

	void Awake()
	{
		onClick = s => Galrarel.CoroutineRunner.Start(Reward());
	}

	/// <summary>
	/// A tap on the open quest whose goal is met takes its reward: the relay moves past it, the
	/// reward shows and the popup plays the slot's effect (OnReward).
	/// </summary>
	IEnumerator Reward()
	{
		var mgr = Reef.user.relayQuestMgr;
		if (data.q_no != mgr.relay_quest_no + 1 || !mgr.IsClearRelayQuest())
			yield break;
		var req = Reef.SetRelayQuest(data.q_no);
		yield return req;
		if (req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Toast.Show(req.displayError, 3f);
			yield break;
		}
		mgr.ResetRelayQuestProgress();
		PopupRelayQuestReward.ShowPopup(ItemSheet.sheet.GetItem(data.item_no));
		UIOwner.Report(this, data.q_no, "OnReward");
	}

	public void SetSlot(RelayQuestData data)
	{
		this.data = data;
		gameObject.SetActive(data != null);
		if (data == null)
			return;
		ItemData item = ItemSheet.sheet.GetItem(data.item_no);
		SetIcon(icon, "s/icon/item_s", item == null ? null : item.icon);
		SetText(count, string.Format("x{0:#,0}", data.cnt));
		var mgr = Reef.user.relayQuestMgr;
		bool done = data.q_no <= mgr.relay_quest_no;
		bool open = data.q_no == mgr.relay_quest_no + 1;
		doneMark.SetActive(done);
		lockMark.SetActive(!done && !open);
		SetText(progress, open ? string.Format("{0} / {1}", Mathf.Min(mgr.relay_quest_progress, data.goal), data.goal) : null);
	}

	/// <summary>
	/// The reward is taken: the done mark drops onto the slot.
	/// </summary>
	public IEnumerator RewardSlotEffect()
	{
		doneMark.SetActive(true);
		doneMark.transform.localScale = Vector3.one * 2f;
		yield return ScaleTo(doneMark, Vector3.one, effectTime);
	}

	/// <summary>
	/// The next quest opens: the lock shrinks away.
	/// </summary>
	public IEnumerator UnlockSlotEffect()
	{
		lockMark.SetActive(true);
		lockMark.transform.localScale = Vector3.one;
		yield return ScaleTo(lockMark, Vector3.zero, effectTime);
		lockMark.SetActive(false);
		lockMark.transform.localScale = Vector3.one;
	}
}
