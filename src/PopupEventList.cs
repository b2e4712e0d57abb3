/*
 * Lists the user's medium-sized list banners in a grid. Init asks the event manager for them and
 * instantiates one prefab copy per event under the grid. An empty list leaves the grid empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupEventList : SystemPopup 
{
	public UIEventListBanner pref;
	public RectTransform grid;

	public static PopupEventList ShowPopup()
	{
		PopupEventList p = SystemPopup.Show<PopupEventList>("popup event list", false);
		p.Init();
		return p;
	}

	void Init()
	{
		List<EventInfoResponse> eventList = Reef.user.eventMgr.GetEventList(EventBannerType.ListMedium);

		foreach (var item in eventList)
			SetBanner(item);
	}

	void SetBanner(EventInfoResponse info)
	{
		// Each copy is activated and parented with worldPositionStays false, so it takes the
		// grid's layout rather than keeping its world position.
		UIEventListBanner b = Instantiate(pref);
		b.info = info;

		b.gameObject.SetActive(true);
		b.rt.SetParent(grid, false);
	}

	void ClearBannerList()
	{
		// Without the includeInactive argument this finds only banners that are active in the
		// hierarchy.
		UIEventListBanner[] ls = grid.GetComponentsInChildren<UIEventListBanner>();

		foreach (var item in ls)
			item.Destroy();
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
