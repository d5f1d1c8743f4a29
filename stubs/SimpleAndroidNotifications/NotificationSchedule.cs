// A plain stand-in for the Simple Android Notifications plug-in's device side, not the real
// plug-in: the icon enum, and the schedule that the stand-in device keeps, readable by a test, with
// each change printed. NotificationManager, which reads the game's NotificationParams, stands in
// src/Assets/SimpleAndroidNotifications/NotificationManager.cs, since stubs/ cannot see src/ types.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Message
    }

    public class ScheduledNotification
    {
        public int Id;
        public TimeSpan Delay;
        public DateTime Time;
        public string Title;
        public string Message;
    }

    public static class NotificationSchedule
    {
        public static readonly List<ScheduledNotification> Items = new List<ScheduledNotification>();

        /// Schedules a notification at now plus the delay, replacing any of the same id.
        public static void Add(int id, TimeSpan delay, string title, string message)
        {
            Items.RemoveAll(n => n.Id == id);
            ScheduledNotification item = new ScheduledNotification { Id = id, Delay = delay, Time = DateTime.Now + delay, Title = title, Message = message };
            Items.Add(item);
            Engine.Print("notification scheduled: " + id + " in " + delay + " at " + item.Time.ToString("yyyy-MM-dd HH:mm:ss") + ": " + title + " / " + message);
        }

        public static void Cancel(int id)
        {
            Items.RemoveAll(n => n.Id == id);
            Engine.Print("notification cancelled: " + id);
        }

        public static void CancelAll()
        {
            Items.Clear();
            Engine.Print("notifications cancelled: all");
        }
    }
}
