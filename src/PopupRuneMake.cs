/*
 * Lets the player pick a rune group and then a rune to craft. Group slots are filled in order from
 * the rune-pet sheet. Choosing a group marks it as selected and loads that group's item numbers
 * into the rune slots. Choosing a rune opens the make confirm popup with its recipe. After a
 * successful make, the slot plays its effect, the group slots are refilled and a completion
 * message shows.
 */
using UnityEngine;
using Galrarel;
using System.Collections.Generic;

public class PopupRuneMake : Popup<PopupRuneMake>
{
	public UIRuneGroupSlotSelector groupSelector;
	public UIRuneMakeSlotSelector runeSelector;
	public UIRuneGroupSlot[] groupSlots;
	public UIRuneSlot[] runeSlots;

	public static PopupRuneMake ShowPopup()
	{
		var popup = Popup<PopupRuneMake>._Show("popup rune make", false);
		popup.Init();
		return popup;
	}
	
	private void Init()
	{
		SetGroupSlots();

		groupSelector.onSelect += OnSelectGroupSlot;
		runeSelector.onSelect += OnSelectRuneSlot;
		
		// Selects the first group on open, but only if the first slot has data.
		if(groupSlots.Length > 0 && groupSlots[0] != null && groupSlots[0].data != null)
		{
			OnSelectGroupSlot(groupSlots[0].data.no);
		}
	}

	private void SetGroupSlots()
	{
		var measure = RunePetSheet.sheet.GetAllItems();
		for(int i = 0, cnt = groupSlots.Length; i < cnt; i++)
		{
			// Slots and sheet rows are paired by index, so the sheet needs at least as many rows
			// as there are slots.
			groupSlots[i].data = measure[i];
		}
	}
	
	private void SetRuneSlots(string groupNo)
	{
		List<string> groupItems = RunePetSheet.sheet.GetGroupItems(groupNo);
		// An unknown group leaves the rune slots as they were.
		if(groupItems == null) return;
		
		// Each rune slot reads groupItems at its own index, so the group needs at least as many
		// entries as there are slots. A slot whose item is not found keeps its earlier data and
		// state.
		for(int i = 0, cnt = runeSlots.Length; i < cnt; i++)
		{			
			var itemData = ItemSheet.sheet.GetItem(groupItems[i]);
            if (itemData != null)
            {
                runeSlots[i].data = itemData;
                runeSlots[i].slotState = UIRuneSlot.RuneSlotState.ON;
            }
		}
	}

	private void OnSelectGroupSlot(string groupNo)
	{
		for(int i = 0, cnt = groupSlots.Length; i < cnt; i++)
		{
			groupSlots[i].isSelected = groupSlots[i].data.no == groupNo;
		}
		
		SetRuneSlots(groupNo);
	}
	
	private void OnSelectRuneSlot(UIRuneSlot slot)
	{
		RuneMakeData makeData = RuneMakeSheet.sheet.GetItem(slot.data.no);
		// A rune with no make recipe opens nothing.
		if (makeData != null)
        {
            var popup = PopupRuneMakeConfirm.ShowPopup(makeData);
            popup.onComplete = delegate
            {
				slot.OnEffect();
				SetGroupSlots();
				FloatingTitleMessage.Show(GameString.GetString("title_make_rune_complete"), GameString.GetString("msg_make_rune_complete"), 3);
			};
		}			
	}
	
	protected override void OnCallForeground()
	{
		Show();
	}
	
	protected override void OnCallBackground()
	{
		Hide();
	}
	
	public void OnClickClose()
	{
		Destroy(gameObject);
	}
	
	public override bool IsInited() {return true;}
	
	public override bool OnEscape ()
	{
		OnClickClose ();
		return true;
	}
}
