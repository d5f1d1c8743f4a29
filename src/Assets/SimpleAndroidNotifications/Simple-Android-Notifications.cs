/*
 * Schedules two delayed reminder notifications each time the component starts, and offers public
 * methods to send one app-icon notification or to cancel all. Start cancels ids 1 and 2 before it
 * sends anything. NotificationParams is the plain settings object that Start fills and hands to
 * NotificationManager.SendCustom.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{

    public class NotificationExample : MonoBehaviour
    {
        void Start()
        {

            //کنسل اعلان های دیگر
            NotificationManager.Cancel(1);
            NotificationManager.Cancel(2);

            //ارسال اعلان دانفیگ مشخصات
          var  notification1 = new NotificationParams
          {
              Id = 1,
              Delay = System.TimeSpan.FromDays(3), 
              Title = "رکوردت در حال شکستنه",
                Message = "بیا تو بازی!",
                Ticker = "رکوردت در حال شکستنه", 
                Sound = true,
                Vibrate = true,
                Light = true, 
                SmallIcon = NotificationIcon.Message,
                SmallIconColor = new Color(0,0.6f,1),
                LargeIcon = "app_icon"
          };
         
          var  notification2 = new NotificationParams
          {
              Id = 2,
              Delay = System.TimeSpan.FromDays(7),
              Title = "چند نفر توی رقابت آنلاین منتظرتن بیا تو بازی",
              Message = "خیلی وقته به بازی سر نزدی!",
              Ticker = "چند نفر توی رقابت آنلاین منتظرتن بیا تو بازی",
              Sound = true,
              Vibrate = true,
              Light = true,
              SmallIcon = NotificationIcon.Message,
              SmallIconColor = new Color(0,0.6f,1),
              LargeIcon = "app_icon"
          };
            //فرستادن اعلان
            NotificationManager.SendCustom(notification1);
            NotificationManager.SendCustom(notification2);
        }
        public void ScheduleNormal()
        {
            // 14500 seconds is 4 hours, 1 minute and 40 seconds after the call, and the colour is
            // the same one used for the two reminders in Start.
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(14500), "بسکتبال خیابانی", "بیا تو بازی جایزه\u200Cتو بگیر!", new Color(0, 0.6f, 1), NotificationIcon.Message);
        }
        public void CancelAll()
        {       
            NotificationManager.CancelAll();
        }
    }

    /// <summary>
    /// Settings for one custom notification: Delay is a span counted from the time of sending,
    /// LargeIcon is given by name, and Sound, Vibrate and Light start as true unless set.
    /// </summary>
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
    }
}
