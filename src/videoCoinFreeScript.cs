/*
 * Runs countdowns for a rewarded-video offer and for three free-coin slots, resuming them from end
 * times saved in PlayerPrefs. btnSetTimerVideoCoin stores an end time three hours ahead as six
 * comma-separated numbers. calcuteRemainTime and calcuteRemainTimeVideo parse such a string into
 * the seconds left and start a coroutine that waits one second per unit. When a countdown ends it
 * resets a PlayerPrefs flag and updates the UI, which is either the video panel here or the label
 * and button on taplighScript. Timers resume only when isHelpSceneShow is 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class videoCoinFreeScript : MonoBehaviour{

    public GameObject panelVideo;
    public Text txtPanelVideo;
    /// <summary>
    /// Seconds left, used as a shared scratch value: each calculate call overwrites it before
    /// passing it by value to its coroutine, so countdowns that are already running are unaffected.
    /// </summary>
    private float chornoTimeCounter;
    public TaplighScript taplighScript;

    // Use this for initialization
   private void Start () {
        // Runs once: the keys are removed while the flag is unset (default 1), then the flag is
        // set to 0 so later starts skip this block.
        if(PlayerPrefs.GetInt("deletekey",1)==1)
        {
            PlayerPrefs.DeleteKey("myh1");
            PlayerPrefs.DeleteKey("myh2");
            PlayerPrefs.DeleteKey("myh3");
            PlayerPrefs.DeleteKey("myd1");
            PlayerPrefs.DeleteKey("myd2");
            PlayerPrefs.DeleteKey("myd3");
            PlayerPrefs.DeleteKey("myd4");
            PlayerPrefs.SetInt("deletekey", 0);
        }
        // The value-2 check comes before the 1-to-2 promotion below, so the start that promotes
        // the value does not resume timers, and the next start does. A value of 0 does neither.
        if (PlayerPrefs.GetInt("isHelpSceneShow", 0) == 2)
        {
            //////////video coin time remain
            calcuteRemainTime(PlayerPrefs.GetString("videocointimer", "1992,03,05,11,00,01"));
            ///video free
            calcuteRemainTimeVideo(PlayerPrefs.GetString("videofreecoin1", "1992,03,05,11,00,01"), 1);
            calcuteRemainTimeVideo(PlayerPrefs.GetString("videofreecoin2", "1992,03,05,11,00,01"), 2);
            calcuteRemainTimeVideo(PlayerPrefs.GetString("videofreecoin3", "1992,03,05,11,00,01"), 3);
        }
        if (PlayerPrefs.GetInt("isHelpSceneShow", 0) == 1)
        {
            PlayerPrefs.SetInt("isHelpSceneShow", 2);
        }
    }


    public void btnSetTimerVideoCoin()
    {
        // Days holds the day of the month, so adding three hours may carry into the next day. On
        // day 10 at 22:15:30 the sum is 11 days 01:15:30, stored as year, month, 11, 1, 15, 30.
        // The reader treats the day as an offset from the month's first day, which also covers a
        // carry past the month's end.
        TimeSpan timeNow = new TimeSpan(DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        TimeSpan cpTimeLine = new TimeSpan(0, 3, 0, 0);
        var calculateTimeNow = cpTimeLine + timeNow;
        PlayerPrefs.SetString("videocointimer", DateTime.Now.Year.ToString() + ","
            + DateTime.Now.Month.ToString() + "," + calculateTimeNow.Days.ToString() + ","
            + calculateTimeNow.Hours.ToString() + "," + calculateTimeNow.Minutes.ToString() + "," +
            calculateTimeNow.Seconds.ToString());
    }

   public void calcuteRemainTime(string remainTimeToUpgrade)
    {
        // Expects six comma-separated integers, from year to second; fewer fields or non-numeric
        // parts throw before any coroutine starts.
        string[] newTimeString = remainTimeToUpgrade.Split(new char[] { ',' });

        int Year = int.Parse(newTimeString[0]);
        int Month = int.Parse(newTimeString[1]);
        int Day = int.Parse(newTimeString[2]);
        int Hour = int.Parse(newTimeString[3]);
        int Minute = int.Parse(newTimeString[4]);
        int Second = int.Parse(newTimeString[5]);
        // The day is counted from the first of the stored month, so a day past the month's end
        // rolls into the next month (and year). Example: "2026,12,32,1,30,0" ends on 1 January
        // 2027 at 01:30:00. A past end time gives a negative value, which is clamped below.
        DateTime dt_remainTimeToUpgrade = new DateTime(Year, Month, 1).AddDays(Day - 1).Add(new TimeSpan(Hour, Minute, Second));
        // Casting to int drops the fraction, so the counter is a whole number and the
        // one-per-second decrement in the coroutine lands exactly on 0.
        chornoTimeCounter = (int)(dt_remainTimeToUpgrade - DateTime.Now).TotalSeconds;
        if (chornoTimeCounter <= 0)
            chornoTimeCounter = 0;
        StartCoroutine(IEtimeRemain(chornoTimeCounter));

    }
    IEnumerator IEtimeRemain(float deltaTime)
    {

        // A counter of 0 skips the wait and grants the offer at once. This covers any end time
        // already passed and a missing key, whose default lies in the past. Example: 90 seconds
        // left gives 90 one-second waits, then the flag is set and the panel shown.
        while (deltaTime > 0f)
        {
            yield return new WaitForSeconds(1f);
            deltaTime--;
        }
        if (deltaTime == 0)
        {
            PlayerPrefs.SetInt("videocoin", 1);
            panelVideo.gameObject.SetActive(true);
            txtPanelVideo.text = Fa.faConvert("آیا مایلید با دیدن فیلم 20 سکه بدست بیاری؟");
            PlayerPrefs.Save();
        }
        yield return new WaitForSeconds(0);

    }
    
    /// <summary>
    /// Parses the same format as calcuteRemainTime, and i picks the slot's coroutine; a value other
    /// than 1, 2 or 3 starts none.
    /// </summary>
    public void calcuteRemainTimeVideo(string remainTimeToUpgrade,int i)
    {
        string[] newTimeString = remainTimeToUpgrade.Split(new char[] { ',' });

        int Year = int.Parse(newTimeString[0]);
        int Month = int.Parse(newTimeString[1]);
        int Day = int.Parse(newTimeString[2]);
        int Hour = int.Parse(newTimeString[3]);
        int Minute = int.Parse(newTimeString[4]);
        int Second = int.Parse(newTimeString[5]);
        DateTime dt_remainTimeToUpgrade = new DateTime(Year, Month, 1).AddDays(Day - 1).Add(new TimeSpan(Hour, Minute, Second));
        chornoTimeCounter = (int)(dt_remainTimeToUpgrade - DateTime.Now).TotalSeconds;
        if (chornoTimeCounter <= 0)
            chornoTimeCounter = 0;
        if (i == 1)
        {
            StartCoroutine(IEtimeRemainVideo1(chornoTimeCounter));
        }
        else if (i == 2)
        {
            StartCoroutine(IEtimeRemainVideo2(chornoTimeCounter));
        }
        else if (i == 3)
        {
            StartCoroutine(IEtimeRemainVideo3(chornoTimeCounter));
        }
    }
    IEnumerator IEtimeRemainVideo1(float deltaTime)
    {
        while (deltaTime > 0f)
        {
            // Every second the label and button are recomputed from all three freecoin flags. Only
            // when all three are 1 is the button disabled and the waiting text shown; the other
            // branch leaves the 20-point font size in place. The other two slot coroutines write
            // the same fields from the same flags.
            if (PlayerPrefs.GetInt("freecoin1", 0) == 1 && PlayerPrefs.GetInt("freecoin2", 0) == 1 && PlayerPrefs.GetInt("freecoin3", 0) == 1)
            {
                taplighScript.txtpstore.text = Fa.faConvert("تا دقایقی دیگر...");
                taplighScript.txtpstore.fontSize = 20;
                taplighScript.btnfreecoinvideo.interactable = false;

            }
            else
            {

                taplighScript.txtpstore.text = Fa.faConvert("رایگان");
                taplighScript.btnfreecoinvideo.interactable = true;

            }
            yield return new WaitForSeconds(1f);
            deltaTime--;
        }
        if (deltaTime == 0)
        {
            // Clearing this slot's flag makes the all-three check fail in any countdown still
            // running, so those countdowns keep the button enabled.
            PlayerPrefs.SetInt("freecoin1", 0);
            taplighScript.txtpstore.text = Fa.faConvert("رایگان");
            taplighScript.btnfreecoinvideo.interactable = true;
            PlayerPrefs.Save();
        }
        yield return new WaitForSeconds(0);
        

    }
    IEnumerator IEtimeRemainVideo2(float deltaTime)
    {
        while (deltaTime > 0f)
        {
            if (PlayerPrefs.GetInt("freecoin1", 0) == 1 && PlayerPrefs.GetInt("freecoin2", 0) == 1 && PlayerPrefs.GetInt("freecoin3", 0) == 1)
            {
                taplighScript.txtpstore.text = Fa.faConvert("تا دقایقی دیگر...");
                taplighScript.txtpstore.fontSize = 20;
                taplighScript.btnfreecoinvideo.interactable = false;

            }
            else
            {
                taplighScript.txtpstore.text = Fa.faConvert("رایگان");
                taplighScript.btnfreecoinvideo.interactable = true;

            }

            yield return new WaitForSeconds(1f);
            deltaTime--;
        }
        if (deltaTime == 0)
        {
            PlayerPrefs.SetInt("freecoin2", 0);
            taplighScript.txtpstore.text = Fa.faConvert("رایگان");
            taplighScript.btnfreecoinvideo.interactable = true;
            PlayerPrefs.Save();
        }
        yield return new WaitForSeconds(0);
       

    }
    IEnumerator IEtimeRemainVideo3(float deltaTime)
    {
        while (deltaTime > 0f)
        {
            if (PlayerPrefs.GetInt("freecoin1", 0) == 1 && PlayerPrefs.GetInt("freecoin2", 0) == 1 && PlayerPrefs.GetInt("freecoin3", 0) == 1)
            {
                taplighScript.txtpstore.text = Fa.faConvert("تا دقایقی دیگر...");
                taplighScript.txtpstore.fontSize = 20;
                taplighScript.btnfreecoinvideo.interactable = false;

            }
            else
            {
                taplighScript.txtpstore.text = Fa.faConvert("رایگان");
                taplighScript.btnfreecoinvideo.interactable = true;

            }

            yield return new WaitForSeconds(1f);
            deltaTime--;
        }
        if (deltaTime == 0)
        {
            PlayerPrefs.SetInt("freecoin3", 0);
            taplighScript.txtpstore.text = Fa.faConvert("رایگان");
            taplighScript.btnfreecoinvideo.interactable = true;
            PlayerPrefs.Save();
        }
        yield return new WaitForSeconds(0);


    }

}
