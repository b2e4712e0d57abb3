/*
 * Popup for choosing how an item list is sorted by count and by rank. Opening it copies
 * sort.order1 onto the count toggles and sort.order2 onto the rank toggles. A click passes the new
 * value to the list, updates the toggles and fires onSort. Each toggle group keeps exactly one of
 * none, up or down switched on.
 */
using System;
using UnityEngine;

public class PopupInvenSort : SystemPopup
{
	private UIItemList itemList;
	/// <summary>
	/// Invoked after either sort changes; callers use it to reselect an item in the refreshed list.
	/// </summary>
	public System.Action onSort;
	public UIToggle tgCountNo;
	public UIToggle tgCountUp;
	public UIToggle tgCountDown;
	public UIToggle tgRankNo;
	public UIToggle tgRankUp;
	public UIToggle tgRankDown;

  	public static PopupInvenSort ShowPopup(UIItemList itemList)
  	{
		PopupInvenSort popup = Show<PopupInvenSort>("popup inven sort");
		popup.Init(itemList);
		return popup;

	}

	/// <summary>
	/// The list is stored even when null; only the toggle setup is skipped in that case.
	/// </summary>
	void Init(UIItemList itemList)
	{
		this.itemList = itemList;
		if (itemList != null)
		{
			SetCountToggle(itemList.sort.order1);
			SetRankToggle(itemList.sort.order2);
		}
	}

	/// <summary>
	/// sort is positive for ascending, zero for unsorted and negative for descending, matching
	/// SetCountToggle.
	/// </summary>
	public void OnClickSortCount(int sort)
	{
		itemList.SetSortByCount(sort);
		SetCountToggle(sort);
		if (onSort != null)
		{
			onSort();
		}
	}

	void SetCountToggle(int sort)
	{
		if (sort > 0)
		{
			tgCountNo.isOn = false;
			tgCountUp.isOn = true;
			tgCountDown.isOn = false;
			return;
		}
		if (sort == 0)
		{
			tgCountNo.isOn = true;
			tgCountUp.isOn = false;
			tgCountDown.isOn = false;
			return;
		}
		tgCountNo.isOn = false;
		tgCountUp.isOn = false;
		tgCountDown.isOn = true;
	}

	/// <summary>
	/// The list is re-sorted before the toggles are updated, so onSort always sees the new order.
	/// </summary>
	public void OnClickSortRank(int sort)
	{
		itemList.SetSortByRank(sort);
		SetRankToggle(sort);
		if (onSort != null)
		{
			onSort();
		}
	}
	void SetRankToggle(int sort)
	{
		if (sort > 0)
		{
			tgRankNo.isOn = false;
			tgRankUp.isOn = true;
			tgRankDown.isOn = false;
			return;
		}
		if (sort == 0)
		{
			tgRankNo.isOn = true;
			tgRankUp.isOn = false;
			tgRankDown.isOn = false;
			return;
		}
		tgRankNo.isOn = false;
		tgRankUp.isOn = false;
		tgRankDown.isOn = true;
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
}
