using System.Collections.Generic;

/// <summary>
/// Where an event banner shows, as banner_type numbers it (like NoticeBannerType).
/// </summary>
public enum EventBannerType
{
	ListMedium = 2,
	PageBig = 3,
}

/// <summary>
/// The event banners from GetEventInfo (user.eventMgr).
/// </summary>
public class EventManager
{
	public List<EventInfoResponse> eventList = new List<EventInfoResponse>();

	/// <summary>
	/// The banners of that type, by ascending order.
	/// </summary>
	public List<EventInfoResponse> GetEventList(EventBannerType type)
	{
		List<EventInfoResponse> list = eventList.FindAll(e => e.bannerType == (int)type);
		list.Sort((a, b) => a.order.CompareTo(b.order));
		return list;
	}
}
