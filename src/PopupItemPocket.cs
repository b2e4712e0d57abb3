/*
 * Popup for placing battle items into the player's pocket slots. Each slot view is bound to the
 * shared pocket by its index. Clicking an unlocked slot opens the battle-item selector, and the
 * chosen item is applied locally and then sent to the server. The popup counts as ready only when
 * every slot view has loaded.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[Version("v4")]
public class PopupItemPocket : Popup<PopupItemPocket>
{
	ItemPocket pocket;
	public List<UIPocketSlot> slots;
	public TextMeshProUGUI desc;

	public static PopupItemPocket ShowPopup()
	{
		PopupItemPocket pop = Popup<PopupItemPocket>._Show("popup item pocket");
		pop.Init();
		return pop;
	}

	protected override void OnCallForeground()
	{
		Show();
	}

	protected override void OnCallBackground()
	{
		Hide();
	}

	public void Init()
	{
		pocket = Reef.user.pocket;
		// The description is filled with the lab's battle item count.
		desc.text = Galrarel.GameString.GetStringFormat("form_battlepocket", new object[] { Reef.user.lab.battleItemCount });
		UpdatePocket();
	}

	/// <summary>
	/// Rebinds each slot view to the pocket at its list index.
	/// </summary>
	public void UpdatePocket()
	{
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].Init(pocket, i);
		}
	}

	public override bool IsInited()
	{
		for (int i = 0; i < slots.Count; i++)
		{
			if (!slots[i].loaded)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Ignores clicks without a pocket slot and clicks on locked slots.
	/// </summary>
	public void OnClickSlot(UISlotHandler handler)
	{
		if (handler == null || handler.slot == null)
		{
			return;
		}
		UIPocketSlot slot = handler.slot as UIPocketSlot;
		if (slot == null)
		{
			return;
		}
		if (slot.slot.isLock)
		{
			return;
		}
		PopupItemSelector.ShowPopup(ItemType.BATTLE).onSelectItem = (Item item) =>
		{
			if (item == null)
			{
				return;
			}
			Galrarel.CoroutineRunner.Start(SetBattleItem(slot.slotNo, item));
			// The slot effect plays as soon as an item is chosen, without waiting for the server
			// reply.
			slot.SetEffect();
		};
	}

	public void OnSelectItem(Item item)
	{
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}

	System.Collections.IEnumerator SetBattleItem(int slotNo, Item item)
	{
		yield return NetworkCheck.Check();
		// The pocket is changed locally before Reef.SetBattleItem is sent, and its slots go back
		// to what they held when the server refuses. Locker is held while the request is in
		// flight and released on both paths.
		Locker.Lock();
		// Snapshot of each slot's item number, taken before slotNo is overwritten.
		var held = new string[ItemPocket.SLOT_COUNT];
		for (int i = 0; i < held.Length; i++) held[i] = pocket.GetSlot(i).inum;
		pocket.SetItem(slotNo, item.ii_num);
		var req = Reef.SetBattleItem();
		yield return req;
		if (req.isError)
		{
			pocket.Init(pocket.lv, held);
			yield return SessionCheck.Check(req.response.error);
			Locker.Release();
			Toast.Show(req.displayError, 3f);
			yield break;
		}
		Toast.Show(Galrarel.GameString.GetString("msg_setpocket"), 3f);
		// Slot views are redrawn only after the server accepts the change.
		UpdatePocket();
		Locker.Release();
	}

	public void OnUnderConstruction()
	{
		Toast.Show(Galrarel.GameString.GetString("under_construction"), 3f);
	}

	/// <summary>
	/// Turns the popup layer cover off whenever this popup becomes enabled.
	/// </summary>
	private void OnEnable()
	{
		PopupLayer.SetCover(false);
	}
}
