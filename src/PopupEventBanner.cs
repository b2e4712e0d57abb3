/*
 * Shows one event banner image loaded from the event's URL and logs that the banner was seen.
 * Tapping the banner takes the event's shortcut and closes the popup, while back closes it and
 * reopens the event list.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupEventBanner : SystemPopup
{
	public RawImage img;

	EventInfoResponse info;

	public static PopupEventBanner ShowPopup(EventInfoResponse info)
	{
		PopupEventBanner p = SystemPopup.Show<PopupEventBanner>("popup event banner", false);
		p.Init(info);
		return p;
	}

	void Init(EventInfoResponse info)
	{
		this.info = info;
		
		// The image loads asynchronously on the shared coroutine runner, so Init returns before it
		// appears.
		Galrarel.CoroutineRunner.Start(RemoteTextureLoader.Load(img, info.url1, RemoteTextureType.Event));

		// Sends a tracking string of the form event_banner_no:<banner number>.
		ActionTracker.Send(string.Format("{0}:{1}", "event_banner_no", info.banner_no));
	}

	public void OnClickBanner()
	{
		Shortcut.TakeEventShortcut(info, null);
		OnClickClose();
	}

	/// <summary>
	/// Closes first and then opens the event list in its place.
	/// </summary>
	public void OnClickBack()
	{
		OnClickClose();
		PopupEventList.ShowPopup();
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
