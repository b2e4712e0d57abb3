using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An event of the event list: its banner image, loaded from the server; a tap opens the event's
/// banner popup.
/// </summary>
public class UIEventListBanner : MonoBehaviour
{
	public RawImage img;

	EventInfoResponse m_info;
	public EventInfoResponse info
	{
		get { return m_info; }
		set
		{
			m_info = value;
			Galrarel.CoroutineRunner.Start(RemoteTextureLoader.Load(img, value.url1, RemoteTextureType.Event));
		}
	}

	public RectTransform rt { get { return transform as RectTransform; } }

	/// <summary>
	/// The banner opens in full in place of its list (whose Back opens a new list).
	/// </summary>
	public void OnClickBanner()
	{
		PopupEventBanner.ShowPopup(info);
		GetComponentInParent<PopupEventList>().OnClickClose();
	}

	/// <summary>
	/// Takes the banner out of the list (the list popup clears its banners so).
	/// </summary>
	public void Destroy()
	{
		Destroy(gameObject);
	}
}
