// Stand-in for VoxelBusters Native Plugins (local notifications): scheduled notifications are kept in a list.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum NotificationType
    {
        Alert
    }

    public enum eNotificationRepeatInterval
    {
        NONE
    }

    /// <summary>A local notification.</summary>
    public class CrossPlatformNotification
    {
        public string AlertBody;
        public eNotificationRepeatInterval RepeatInterval;
        public DateTime FireDate;
        public AndroidSpecificProperties AndroidProperties;

        public class AndroidSpecificProperties
        {
            public string ContentTitle;
            public string TickerText;
            public string Tag;
            public string LargeIcon;
        }
    }

    /// <summary>Keeps the scheduled notifications.</summary>
    public class NotificationService
    {
        public List<CrossPlatformNotification> Scheduled { get; } = new List<CrossPlatformNotification>();

        /// <summary>
        /// Empty here; the plugin registers the types with the platform, which on iOS asks the user
        /// for permission to show notifications.
        /// </summary>
        public void RegisterNotificationTypes(NotificationType types)
        {
        }

        public void ScheduleLocalNotification(CrossPlatformNotification notification)
        {
            Scheduled.Add(notification);
            Debug.Log("Notification scheduled: \"" + notification.AlertBody + "\" at " + notification.FireDate);
        }

        public void CancelAllLocalNotification()
        {
            Scheduled.Clear();
        }
    }
}
