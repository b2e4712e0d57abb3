using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A notice of the notice list: its banner image, loaded from the server; a tap opens the notice
/// in full.
/// </summary>
public class UINoticeListBanner : MonoBehaviour
{
	public RawImage img;

	NoticeInfoResponse m_info;
	public NoticeInfoResponse info
	{
		get { return m_info; }
		set
		{
			m_info = value;
			Galrarel.CoroutineRunner.Start(RemoteTextureLoader.Load(img, value.url1, RemoteTextureType.Noti));
		}
	}

	public RectTransform rt { get { return transform as RectTransform; } }

	/// <summary>
	/// The banner opens in full in place of its list (whose Back opens a new list).
	/// </summary>
	public void OnClickBanner()
	{
		PopupNoticeBig.ShowPopup(info);
		GetComponentInParent<PopupNoticeList>().OnClickClose();
	}

	/// <summary>
	/// Takes the banner out of the list (the list popup clears its banners so).
	/// </summary>
	public void Destroy()
	{
		Destroy(gameObject);
	}
}
