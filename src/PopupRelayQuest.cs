/*
 * Shows relay quests in pages the size of the slot list: Init fills the slots with consecutive
 * quests from the page holding relay_quest_no. On a reward, the matching slot plays its reward
 * effect, the page is refilled, and the next slot, or the first after the last, plays its unlock
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class PopupRelayQuest: SystemPopup {
	public List<UIRelayQuestSlot> slots;

	static public PopupRelayQuest ShowPopup() {	
		PopupRelayQuest popup = Show<PopupRelayQuest>("popup relay quest", false);
		popup.Init();
		return popup;
	}

	private void Init()
	{
		int startSlotQuestNo = GetStartSlotQuestNo ();
		int cnt = slots.Count;
		for (int i = 0, j = startSlotQuestNo; i < cnt; i++, j++) {
			RelayQuestData data = RelayQuestSheet.sheet.GetItem(j);
			slots[i].SetSlot(data);
		}
	}

	int GetStartSlotQuestNo()
	{
		// Integer division rounds down to the page start; e.g. with 5 slots and relay_quest_no 7,
		// 7 / 5 * 5 + 1 = 6, so quests 6 to 10 show.
		return Reef.user.relayQuestMgr.relay_quest_no / slots.Count * slots.Count + 1;
	}

	public void OnReward(int relayQuestNo)
	{
		for (int i = 0, cnt = slots.Count; i < cnt; i++) {
			if(slots[i].data.q_no == relayQuestNo) {
				CoroutineRunner.Start(RewardSlotEffect(i));
				break;
			}
		}
	}

	private IEnumerator RewardSlotEffect(int idx)
	{
		yield return CoroutineRunner.Start (slots[idx].RewardSlotEffect ());
		Init ();
		// After the last slot the unlock effect goes to slot 0, matching Init having moved to the
		// next page.
		if (idx != slots.Count - 1) {
			yield return CoroutineRunner.Start (slots [idx + 1].UnlockSlotEffect ());
		} else {
			yield return CoroutineRunner.Start (slots [0].UnlockSlotEffect ());
		}
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}
	
	public override bool OnEscape() {
		OnClickClose();
		return true;
	}

	public void OnClickTestEffect()
	{
		CoroutineRunner.Start (slots[0].UnlockSlotEffect());
	}
}
