// A plain stand-in for the Simple Android Notifications plug-in's NotificationManager, not the real
// plug-in. It stands here, in src/, because it takes the game's NotificationParams, which stubs/
// (compiled before src/) cannot see; the schedule itself is kept by the stand-in device,
// stubs/SimpleAndroidNotifications (NotificationSchedule.Items).
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        static int nextId = 1000;

        public static void SendCustom(NotificationParams notificationParams)
        {
            NotificationSchedule.Add(notificationParams.Id, notificationParams.Delay, notificationParams.Title, notificationParams.Message);
        }

        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            NotificationSchedule.Add(nextId++, delay, title, message);
        }

        public static void Cancel(int id)
        {
            NotificationSchedule.Cancel(id);
        }

        public static void CancelAll()
        {
            NotificationSchedule.CancelAll();
        }
    }
}
