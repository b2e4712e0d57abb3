/*
 * Lets the player sort a rune list by grade. It keeps a reference to the caller's list, sets that
 * list's grade order, mirrors the order in three exclusive toggles, and then calls onSort.
 */
using UnityEngine;
using Galrarel;
using System;

public class PopupRuneSort : SystemPopup
{
	[Header("[PopupRuneSort]")]
	private UIRuneItemList runeList;

	public Action onSort;
	public UIToggle tgGradeNo;
	public UIToggle tgGradeUp;
	public UIToggle tgGradeDown;

	public static PopupRuneSort ShowPopup(UIRuneItemList itemList)
	{
		var popup = SystemPopup.Show<PopupRuneSort>("popup rune sort", false);
		popup.Init(itemList);
		return popup;
	}
	
	private void Init(UIRuneItemList runeList)
	{
		// With a null list, Init returns early and the toggles stay as they are.
		if(runeList == null) return;
		
		this.runeList = runeList;

		SetGradeToggle(runeList.sort.orderGrade);
	}
	
	public void OnClickSortGrade(int sort)
	{		
		runeList.SetSortByGrade(sort);
		SetGradeToggle(sort);

		if(onSort != null) onSort();
	}
	
	private void SetGradeToggle(int sort)
	{
		// Only the sign of sort matters: positive turns on up, zero turns on none, negative turns
		// on down. For example, -1 leaves only the down toggle on.
		if(sort > 0)
		{
			tgGradeNo.isOn = false;
			tgGradeUp.isOn = true;
			tgGradeDown.isOn = false;
		}
		else if(sort == 0)
		{
			tgGradeNo.isOn = true;
			tgGradeUp.isOn = false;
			tgGradeDown.isOn = false;
		}
		else
		{
			tgGradeNo.isOn = false;
			tgGradeUp.isOn = false;
			tgGradeDown.isOn = true;
		}
	}
	
	public void OnClickClose()
	{
		Destroy(gameObject);
	}
	
	public override bool OnEscape ()
	{
		OnClickClose ();
		return true;
	}
}
