/*
 * Popup for choosing how a grow-item list is sorted and which elements it shows. It reads the
 * list's current sort state when opened and mirrors it on three toggle groups. Each click sends
 * the new setting to the list first, then updates the toggles, then fires onSort. The element
 * toggles behave as a multi-select flag set whose "all" toggle stands for no filter.
 */
using UnityEngine;
using System;

public class PopupGrowItemSort : SystemPopup
{
	/// <summary>
	/// Invoked after any count or grade sort change, once the list has been updated.
	/// </summary>
	public System.Action onSort;
	public UIToggle tgCountNo;
	public UIToggle tgCountUp;
	public UIToggle tgCountDown;
	public UIToggle tgGradeNo;
	public UIToggle tgGradeUp;
	public UIToggle tgGradeDown;
	public UIToggle elemAll;
	public UIToggle water;
	public UIToggle fire;
	public UIToggle wood;
	public UIToggle elemNone;
	/// <summary>
	/// Set only by Init when a list is given; the click handlers dereference it without a null
	/// check.
	/// </summary>
	UIGrowItemList list;

	/// <summary>
	/// Opens the popup and copies the list's sort and filter state onto the toggles.
	/// </summary>
	public static PopupGrowItemSort ShowPopup(UIGrowItemList itemList)
	{
		PopupGrowItemSort popup = Show<PopupGrowItemSort>("popup grow item sort");
		popup.Init(itemList);
		return popup;
	}

	/// <summary>
	/// With a null list nothing is set and the toggles keep their prefab state.
	/// </summary>
	void Init(UIGrowItemList itemList)
	{
		if (itemList != null)
		{
			list = itemList;
			SetElemToggle(itemList.sort.element);
			SetGradeToggle(itemList.sort.orderGrade);
			SetCountToggle(itemList.sort.orderCount);
		}
	}

	/// <summary>
	/// sort follows the SetCountToggle convention: positive is ascending, zero is unsorted,
	/// negative is descending.
	/// </summary>
	public void OnClickSortCount(int sort)
	{
		list.SetSortByCount(sort);
		SetCountToggle(sort);
		if (onSort != null)
		{
			onSort();
		}
	}

	public void OnClickSortGrade(int sort)
	{
		list.SetSortByGrade(sort);
		SetGradeToggle(sort);
		if (onSort != null)
		{
			onSort();
		}
	}

	/// <summary>
	/// elem is cast to Element. Choosing ALL clears every single-element toggle. Any other element
	/// flips its own toggle, then the filter is rebuilt from the toggles that are on.
	/// </summary>
	public void OnElemSelect(int elem)
	{
		switch ((Element)elem)
		{
			case Element.ALL:
				elemAll.isOn = true;
				OffElemToggles();
				list.SetFilter(Element.ALL);
				return;
			case Element.FIRE:
				// Refuses to turn off the only toggle still on, so at least one choice stays
				// selected. When only fire is on, clicking fire returns here with nothing changed.
				if (CountOnToggleElem() <= 1 && fire.isOn)
				{
					return;
				}
				fire.isOn ^= true;
				break;
			case Element.WATER:
				if (CountOnToggleElem() <= 1 && water.isOn)
				{
					return;
				}
				water.isOn ^= true;
				break;
			case Element.WOOD:
				if (CountOnToggleElem() <= 1 && wood.isOn)
				{
					return;
				}
				wood.isOn ^= true;
				break;
			case Element.NONE:
				if (CountOnToggleElem() <= 1 && elemNone.isOn)
				{
					return;
				}
				elemNone.isOn ^= true;
				break;
			default:
				Debug.LogError("Sort ElementType Error!!!");
				break;
		}
		// Rebuilds the flag set from scratch. Example: elemAll on and fire clicked makes the count
		// 1 with fire off, so fire flips on, elemAll goes off and the filter becomes FIRE.
		Element type = (Element)0;
		elemAll.isOn = false;
		if (water.isOn)
		{
			type |= Element.WATER;
		}
		if (fire.isOn)
		{
			type |= Element.FIRE;
		}
		if (wood.isOn)
		{
			type |= Element.WOOD;
		}
		if (elemNone.isOn)
		{
			type |= Element.NONE;
		}
		// If the combined flags equal Element.ALL, the display falls back to the single "all"
		// toggle.
		if (type == Element.ALL)
		{
			elemAll.isOn = true;
			OffElemToggles();
		}
		list.SetFilter(type);
	}

	/// <summary>
	/// Counts the "all" toggle as well as the four element toggles.
	/// </summary>
	int CountOnToggleElem()
	{
		int count = 0;
		if (elemAll.isOn)
		{
			count++;
		}
		if (fire.isOn)
		{
			count++;
		}
		if (wood.isOn)
		{
			count++;
		}
		if (elemNone.isOn)
		{
			count++;
		}
		if (water.isOn)
		{
			count++;
		}
		return count;
	}

	void OffElemToggles()
	{
		water.isOn = false;
		fire.isOn = false;
		wood.isOn = false;
		elemNone.isOn = false;
	}

	/// <summary>
	/// Only switches toggles on for flags that are set; toggles for unset flags are left as they
	/// are.
	/// </summary>
	void SetElemToggle(Element elem)
	{
		if (elem == Element.ALL)
		{
			OffElemToggles();
			elemAll.isOn = true;
			return;
		}
		if ((elem & Element.WATER) != (Element)0)
		{
			water.isOn = true;
		}
		if ((elem & Element.FIRE) != (Element)0)
		{
			fire.isOn = true;
		}
		if ((elem & Element.WOOD) != (Element)0)
		{
			wood.isOn = true;
		}
		if ((elem & Element.NONE) != (Element)0)
		{
			elemNone.isOn = true;
		}
	}

	/// <summary>
	/// Keeps exactly one of the three grade toggles on: positive selects up, zero selects none,
	/// negative selects down.
	/// </summary>
	void SetGradeToggle(int sort)
	{
		if (sort > 0)
		{
			tgGradeNo.isOn = false;
			tgGradeUp.isOn = true;
			tgGradeDown.isOn = false;
			return;
		}
		if (sort == 0)
		{
			tgGradeNo.isOn = true;
			tgGradeUp.isOn = false;
			tgGradeDown.isOn = false;
			return;
		}
		tgGradeNo.isOn = false;
		tgGradeUp.isOn = false;
		tgGradeDown.isOn = true;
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

	public void OnClickClose()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Escape closes the popup, and returning true reports the key as handled.
	/// </summary>
	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}
}
