/*
 * Schedules a single local notification through the native plugin, cancelling all pending local
 * notifications first so a new call replaces any earlier one.
 */
using System;
using VoxelBusters.NativePlugins;

namespace DownHillGame
{
    public class LocalNotificationController
    {
        public static void CancelLocalNotification()
        {
            NPBinding.NotificationService.CancelAllLocalNotification();
        }

        public static void ScheduleLocalNotification(string alertBody, TimeSpan delay)
        {
            CancelLocalNotification();

            UnityEngine.Debug.Log("ScheduleLocalNotification");

            // Register for supported notification features.
            NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.Alert);

            CrossPlatformNotification _notificationToSend = new CrossPlatformNotification();
            // Set notification properties.
            _notificationToSend.AlertBody = alertBody;
            // No repeat interval, so the notification fires once.
            _notificationToSend.RepeatInterval = eNotificationRepeatInterval.NONE;
            // Fire date is local time now plus delay; a delay of two hours fires two hours after
            // the call.
            _notificationToSend.FireDate = DateTime.Now + delay;

            // Set android specific properties
            _notificationToSend.AndroidProperties = new CrossPlatformNotification.AndroidSpecificProperties();
            // The Android-specific fields are fixed strings; alertBody is the only text the caller
            // supplies.
            _notificationToSend.AndroidProperties.ContentTitle = "ContentTitle";
            _notificationToSend.AndroidProperties.TickerText = "TickerText";
            _notificationToSend.AndroidProperties.Tag = "Tag";
            _notificationToSend.AndroidProperties.LargeIcon = "largeicon";

            // Schedule notification.
            NPBinding.NotificationService.ScheduleLocalNotification(_notificationToSend);
        }
    }
}
