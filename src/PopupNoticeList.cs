/*
 * Lists the medium list-type notices: Init clones one banner per notice from a template under the
 * grid, then sets NoticeManager.showNoti. An empty list leaves the grid empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupNoticeList : SystemPopup {
	public UINoticeListBanner pref;
	public RectTransform grid;

	static public PopupNoticeList ShowPopup() {
		PopupNoticeList popup = Show<PopupNoticeList>("popup notice list", false);
		popup.Init();
		return popup;
	}

	private void Init()
	{
		List<NoticeInfoResponse> list = Reef.user.noticeMgr.GetNoticeListByType (NoticeBannerType.ListMedium);
		foreach (NoticeInfoResponse info in list) {
			SetBanner(info);
		}
		NoticeManager.showNoti = true;
	}

	void SetBanner(NoticeInfoResponse info)
	{
		// Each clone is activated explicitly because it copies the template's active state;
		// SetParent with false keeps the clone's local layout rather than its world position.
		UINoticeListBanner banner = Instantiate<UINoticeListBanner>(pref);
		banner.info = info;
		banner.gameObject.SetActive (true);
		banner.rt.SetParent (grid, false);
	}
	
	void ClearBannerList()
	{
		UINoticeListBanner[] delList = grid.GetComponentsInChildren<UINoticeListBanner>();
		foreach( UINoticeListBanner item in delList) {
			item.Destroy();
		}
	}

	public void OnClickClose() {
		Destroy(gameObject);
	}
	
	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
