// Stands in for the Simple Android Notifications plug-in (Assets.SimpleAndroidNotifications): notifications are
// recorded in NotificationManager.Scheduled, not shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        static int lastId;

        public static readonly List<(int id, TimeSpan delay, string title, string message)> Scheduled
            = new List<(int id, TimeSpan delay, string title, string message)>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            Scheduled.Add((++lastId, delay, title, message));
            return lastId;
        }

        public static void CancelAll() { Scheduled.Clear(); }

        /// <summary>
        /// Does nothing here, whereas the plug-in clears notifications already shown in the tray.
        /// </summary>
        public static void CancelAllDisplayed() { }
    }
}
