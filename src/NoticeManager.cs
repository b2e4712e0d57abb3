/*
 * Holds the notice list and answers queries on it: whether any notice is still running, the
 * notices of one banner type sorted by order, and the first notice with a given type and order.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoticeManager : MonoBehaviour {
    public List<NoticeInfoResponse> noticeList = new List<NoticeInfoResponse>();

    public bool IsNotiExist()
    {
        for(int i = 0, cnt = noticeList.Count; i < cnt; ++i)
        {
            // A notice counts while its e_dtm is later than RealTime.second. An empty list gives
            // false.
            if(noticeList[i].e_dtm > RealTime.second)
            {
                return true;
            }
        }

        return false;
    }

    public List<NoticeInfoResponse> GetNoticeListByType(NoticeBannerType type)
    {
        List<NoticeInfoResponse> tempList = new List<NoticeInfoResponse>();

        foreach (var notice in noticeList)
        {
            if (notice.bannerType == (int)type)
            {
                tempList.Add(notice);
            }
        }

        // Sorts ascending by order. List.Sort is not stable, so notices sharing an order may come
        // back in any order.
        tempList.Sort((NoticeInfoResponse a, NoticeInfoResponse b) =>
        {
            return a.order.CompareTo(b.order);
        });
        return tempList;
    }

    public NoticeInfoResponse GetSameOrderNotice(NoticeBannerType type, int order)
    {
        foreach(var notice in noticeList)
        {
            // Returns the first match in list order, or null when none matches.
            if(notice.bannerType == (int)type && notice.order == order)
            {
                return notice;
            }
        }
        return null;
    }

    public static bool showNoti = false;
}
