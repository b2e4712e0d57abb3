/*
 * Shows a box's drop probabilities, taken either from a gacha item's box number looked up in the
 * item and box sheets or from a BoxItem's detail. SetList walks five fixed group fields; each
 * nonzero gacha number adds a rate line at once, and after all rate lines the group lists follow
 * in the same order, all under one list transform.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using System;
using System.Collections.Generic;
using Galrarel;
using Utility;


public class PopupProbabilityInfo: SystemPopup {
	public TextMeshProUGUI title;
	public RectTransform list;
	public ProbabilityText textItem;
	public UIGroupProbabilityList groupItem;

	static public PopupProbabilityInfo ShowPopup(UIGachaItem item) {	
		PopupProbabilityInfo popup = Show<PopupProbabilityInfo>("popup probability info", false);
		popup.Init(item);
		return popup;
	}

	static public PopupProbabilityInfo ShowPopup(BoxItem item) {	
		PopupProbabilityInfo popup = Show<PopupProbabilityInfo>("popup probability info", false);
		popup.Init(item);
		return popup;
	}

	private void Init(UIGachaItem item) {
		string boxNo = item.GetBoxNo (item.type);
		ItemData data = ItemSheet.sheet.GetItem (boxNo);
		title.text = data.displayName;
		BoxItemData boxData = BoxItemSheet.sheet.GetItem(boxNo);
		SetList(boxData);
	}

	private void Init(BoxItem item)
	{
		title.text = item.data.displayName;
		SetList (item.detail);
	}

	void SetList(BoxItemData data) {
		List<int> list = new List<int>();
		// Groups are numbered by their position among nonzero ones, so zero fields leave no gap;
		// e.g. with only groups 1 and 3 set, they show as 1 and 2.
		if(data.gacha_no_1 != 0) {
			list.Add(data.gacha_no_1);
			SetItem(list.Count, data.rate_1);
		}
		if(data.gacha_no_2 != 0) {
			list.Add(data.gacha_no_2);
			SetItem(list.Count, data.rate_2);
		}
		if(data.gacha_no_3 != 0) {
			list.Add(data.gacha_no_3);
			SetItem(list.Count, data.rate_3);
		}
		if(data.gacha_no_4 != 0) {
			list.Add(data.gacha_no_4);
			SetItem(list.Count, data.rate_4);
		}
		if(data.gacha_no_5 != 0) {
			list.Add(data.gacha_no_5);
			SetItem(list.Count, data.rate_5);
		}
		for (int i = 0, cnt = list.Count; i < cnt; i++) {
			SetGroup(i + 1, list[i]);
		}
	}

	void SetItem(int idx, float rate)
	{
		ProbabilityText text = Instantiate(textItem);
		// rate is a fraction scaled to percent, e.g. 0.25 becomes 25.
		text.SetText(GameString.GetStringFormat("form_probability_group", idx, rate * 100));
		text.gameObject.SetActive(true);
		text.rt.SetParent(list, false);
	}
	
	void SetGroup(int idx, int gachaNo) {
		UIGroupProbabilityList group = Instantiate(groupItem);
		group.SetList(idx, gachaNo);
		group.gameObject.SetActive(true);
		group.rt.SetParent(list, false);
	}
	
	public void OnClickClose()
	{
		Destroy(gameObject);
	}
	
	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
