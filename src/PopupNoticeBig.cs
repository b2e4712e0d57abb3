/*
 * Shows one notice banner: Init downloads the image at the notice's url1 into the raw image and
 * sends ActionTracker a "notice_banner_no:<banner_no>" entry. Back closes this popup and reopens
 * the notice list.
 */
using UnityEngine;
using UnityEngine.UI;
using Galrarel;

public class PopupNoticeBig : SystemPopup {
	public RawImage img;
	NoticeInfoResponse info;

	static public PopupNoticeBig ShowPopup(NoticeInfoResponse info) {
		PopupNoticeBig popup = Show<PopupNoticeBig>("popup notice banner", false);
		popup.Init(info);
		return popup;
	}

	void Init(NoticeInfoResponse info)
	{
		this.info = info;

		CoroutineRunner.Start (RemoteTextureLoader.Load (img, info.url1, RemoteTextureType.Noti));
		ActionTracker.Send (string.Format("{0}:{1}", "notice_banner_no", info.banner_no));
	}

	public void OnClickBanner() {

	}

	public void OnClickBack() {
		OnClickClose();
		PopupNoticeList.ShowPopup();
	}

	public void OnClickClose() {
		Destroy(gameObject);
	}
	
	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
