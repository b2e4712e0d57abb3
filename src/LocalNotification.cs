/*
 * Schedules local notifications while the app is in the background and cancels them when it
 * returns. On pause or destruction, SetNotifications sends one notification for AP refilling
 * completely, one for each running expedition and one for each opening box, each gated by its push
 * setting. Resuming cancels every pending and displayed notification.
 */
using UnityEngine;
using Assets.SimpleAndroidNotifications;
using System;

public class LocalNotification : MonoBehaviour
{
    private static LocalNotification _this;
    public static LocalNotification Instance { get { return _this; } }

    void Awake()
    {
        _this = this;
    }
    void OnEnable()
    {
        Regist();
    }
    /// <summary>
    /// A pause of false means the app is back in front, so everything scheduled earlier is cleared.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            ClearNotifications();
        }
        else
        {
            SetNotifications();
        }
    }

    void OnDestroy()
    {
        SetNotifications();
    }

    void Regist()
    {
    }

    void SetNotifications()
    {
        if(Reef.user == null)
        {
            return;
        }

        if(ReefPrefs.enablePushAp)
        {
            // Delay is missing AP times seconds per point. For example, apMax 30, ap 25 and AP_SEC
            // 300 give 5 × 300 = 1500 seconds.
            int remain = Reef.user.apMax - Reef.user.ap;
            if(remain > 0)
            {
                int seconds = remain * (int)Reef.AP_SEC;
                // The AP notice is skipped when the "noti_full_ap" string isn't present.
                if (Galrarel.GameString.HasString("noti_full_ap"))
                {
                    Send(seconds, Galrarel.GameString.GetString("title"), Galrarel.GameString.GetString("noti_full_ap"));
                }
            }
        }

        if(ReefPrefs.enablePushExpediition)
        {
            var expeditions = Reef.user.expedition.doingExpeditions;
            foreach(var e in expeditions)
            {
                // Expeditions with one second or less left get no notice, and leftTime is
                // truncated to whole seconds.
                if(e.leftTime > 1f)
                {
                    Send((int)e.leftTime, Galrarel.GameString.GetString("title"), Galrarel.GameString.GetString("noti_end_ep"));
                }
            }
        }

        // Boxes are scanned only while the box list reports busy, and only boxes still opening
        // with more than a second left are scheduled.
        if (ReefPrefs.enablePushBoxopen && Reef.user.boxes.busy)
        {
            for (int i = 0, count = Reef.user.boxes.count; i < count; ++i)
            {
                BoxItem b = Reef.user.boxes.GetBox(i);
                if (b.isOpening && b.time > 1f)
                {
                    Send((int)b.time, Galrarel.GameString.GetString("title"), Galrarel.GameString.GetString("noti_end_box"));
                }
            }
        }
    }

    void Send(int seconds, string title, string message)
    {
        // Sends with the app icon, a blue accent and the Message icon.
        NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(seconds), title, message, Color.blue, NotificationIcon.Message);
    }

    void ClearNotifications()
    {
        NotificationManager.CancelAll();
        NotificationManager.CancelAllDisplayed();
    }
}
