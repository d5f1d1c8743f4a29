/*
 * Runs rewarded video ads through TaplighInterface.Instance and turns a watched or clicked ad into
 * in-game rewards such as coins, extra balls and power-up counts. Each public Btn method starts a
 * coroutine that reads a per-zone ready flag from PlayerPrefs, keyed by the zone id itself. If the
 * flag is 0, the coroutine requests a load, waits a fixed time and reads the flag again. If the
 * flag is 1, it clears the flag, installs a zone-specific result handler on the SDK's single
 * OnAdListener slot and shows the ad. The load callbacks OnAdReady and OnLoadError are the only
 * writers that set or reset these flags from the SDK side. The result handlers call Gift methods,
 * which update stored counters, report the view to a server, refresh the UI and usually preload a
 * zone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Security.Cryptography;


public class TaplighScriptCore : MonoBehaviour
{
    /// <summary>
    /// Passed to InitializeTapligh in Start. Each zone string below is used twice: as the ad unit
    /// code sent to the SDK, and as the PlayerPrefs key of that zone's ready flag (1 means a loaded
    /// ad is waiting, 0 means none).
    /// </summary>
    private String sdkToken = "YOUR_TAPLIGH_SDK_TOKEN";
    private String freeCoinZone = "YOUR_FREE_COIN_ZONE_ID"; // 10 Coin
    private String doubleCoinZone = "YOUR_DOUBLE_COIN_ZONE_ID"; // 100 Coin
    private String continueRoundZone = "YOUR_CONTINUE_ROUND_ZONE_ID"; // تلاش مجدد کن
    private String afterRoundZone = "YOUR_AFTER_ROUND_ZONE_ID"; // قبل پایان 3نوبت
    private String completeDotePowerUpZone = "YOUR_COMPLETE_DOTS_ZONE_ID"; // تکمیل نقاط
    private String doubleScorePowerupZone = "YOUR_DOUBLE_SCORE_ZONE_ID"; // دوبرابر کردن امتیاز
    private String addTimePowerUpZone = "YOUR_ADD_TIME_ZONE_ID"; // افزایش زمان
    private String replaceBallPowerupZone = "YOUR_REPLACE_BALL_ZONE_ID"; // تعویض توپ



    public GameObject panelWait;
    public GameObject panelError;
    public GameObject panelWarningPowerUp;

    public GameObject particleCounter;
    public GameObject panelresume;
    public GameObject panelFinishRound;
    public GameObject imgCoin;

    [HideInInspector]
    public int coindouble;
    public GameScript gameScript;
    public ScoreScript scoreScript;

    public Text txtCoinDouble,txtBtnFreeCoin,txtCoin,txtPStore;
    public Button btnFreeCoinVideo;
    public MainController coreController;
    public AudioSource audioSource;
    public AudioClip[] audioClipCoin;
    /// <summary>
    /// Scratch counter shared by IEcounterScores and IEPlusCoin, and reset to 0 by each of them
    /// when it finishes. If both run at the same time, they overwrite each other's running value.
    /// </summary>
    private int displayScore=0;

    // Use this for initialization
    void Start()
    {
        TaplighInterface.Instance.InitializeTapligh(sdkToken);
        // Trace of the parse: IndexOf finds ';' at index 1, so the first part is "0". The loop
        // then skips the ';' characters at indices 1 to 3 and stops at 4, the string length, so
        // the second part is "". The returned list is discarded; the call only writes two log
        // lines.
        GetResultArguments("0;;;");
        SetTestMode(false);
        // A ready flag saved by an earlier run of the game is stale: that run's loaded ad is gone.
        // The menu clears the flags of the zones it shares with this script.
        PlayerPrefs.SetInt(continueRoundZone, 0);
        PlayerPrefs.SetInt(doubleCoinZone, 0);
        PlayerPrefs.SetInt(completeDotePowerUpZone, 0);
        // Preloads the after-round zone so that StartVideoRound3 can find its flag at 1 and skip
        // its own load-and-wait step.
        LoadAd(afterRoundZone);
    }

    /// <summary>
    /// Three reward slots are tracked by the flags "freecoin1" to "freecoin3". The label and
    /// interactable state are set from the flags as they stand before this press. A slot flag only
    /// becomes 1 in GiftFreeCoin, after a reward, so this press does not change them. When all
    /// three are 1, no branch below matches and no ad flow starts.
    /// </summary>
    public void BtnTaplighFreeCoin()
    {
        if (PlayerPrefs.GetInt("freecoin1") == 1 && PlayerPrefs.GetInt("freecoin2") == 1 && PlayerPrefs.GetInt("freecoin3") == 1)
        {
            txtPStore.text = Fa.faConvert("تا دقایقی دیگر...");
            txtPStore.fontSize = 20;
            btnFreeCoinVideo.interactable = false;
        }
        else
        {
            txtPStore.text = Fa.faConvert("رایگان");
            btnFreeCoinVideo.interactable = true;
        }
        // Takes the first slot whose flag is 0, in order 1, 2, 3.
        if (PlayerPrefs.GetInt("freecoin1") == 0)
        {
            SetFreeCoin("freecoin1", "1");
        }
        else if (PlayerPrefs.GetInt("freecoin2") == 0)
        {
            SetFreeCoin("freecoin2", "2");
        }
        else if (PlayerPrefs.GetInt("freecoin3") == 0)
        {
            SetFreeCoin("freecoin3", "3");
        }
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Saves the chosen slot key and slot number to PlayerPrefs so GiftFreeCoin, which runs later
    /// from the ad callback, can mark the right slot and name the right timestamp key. A second
    /// press before a reward arrives overwrites both values.
    /// </summary>
    void SetFreeCoin(string PPfreecoin,string numFreeCoin)
    {
        PlayerPrefs.SetString("pp", PPfreecoin);
        PlayerPrefs.SetString ("nf", numFreeCoin);
        StartCoroutine (IEwaitFreeCoin ());
    }
    IEnumerator IEwaitFreeCoin()
    {
        // The zone id doubles as the PlayerPrefs key, so this logs the ready flag that OnAdReady
        // or OnLoadError last wrote.
        Debug.Log("taplighAvailale: " + PlayerPrefs.GetInt(freeCoinZone));
        if (PlayerPrefs.GetInt(freeCoinZone) == 0)
        {
            panelWait.SetActive(true);
            LoadAd(freeCoinZone);
            // The wait is a fixed 8 seconds even if the load finishes sooner. Whether the ad is
            // shown depends only on the flag value at the end of the wait.
            yield return new WaitForSeconds(8f);
            panelWait.SetActive(false);
        }
        if (PlayerPrefs.GetInt(freeCoinZone) == 1)
        {
            // A loaded ad serves one show, so the flag is cleared first. The next press must then
            // go through a new load unless GiftFreeCoin's preload has already set the flag to 1
            // again.
            PlayerPrefs.SetInt(freeCoinZone, 0);
            // OnAdListener is one shared slot, so it is assigned right before ShowAd. The handler
            // assigned last receives the result, and no other flow in this class sees it.
            TaplighInterface.Instance.OnAdListener = OnAdResultFreeCoin;
            ShowAd(freeCoinZone);
        }
        else
        {
            panelError.SetActive(true);
        }
    }
    /// <summary>
    /// Grants the reward on AD_CLICKED or AD_VIDEO_CLOSED_AFTER_FULL_VIEW, and logs every other
    /// result. This is the only result handler that starts a new load when the result is
    /// NO_AD_READY.
    /// </summary>
    private void OnAdResultFreeCoin(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; LoadAd(freeCoinZone); break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; GiftFreeCoin(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            // This case adds no text, so the log line reads only "Ad Result : ".
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: GiftFreeCoin(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }
    void GiftFreeCoin()
    {
        // Starts the next load right away so a later press can find the flag already at 1.
        LoadAd(freeCoinZone);
        InsertVideo();
        // Marks the slot chosen in SetFreeCoin as used. BtnTaplighFreeCoin then skips this slot,
        // and once all three are marked it disables the button.
        PlayerPrefs.SetInt(PlayerPrefs.GetString("pp"), 1);
        // The reward is the value rolled after the previous reward, or 60 when no value has been
        // stored yet. IEPlusCoin saves the new total before its first yield, which is also before
        // the Save call at the end of this method.
        StartCoroutine(IEPlusCoin(PlayerPrefs.GetInt("randomNumberVideo", 60)));

        //sound coin
        int random = UnityEngine.Random.Range(0, 10000000) % 4;
        audioSource.clip = audioClipCoin[random];
        audioSource.Play();
        // The int overload of Random.Range returns 40 to 100 inclusive, so FloorToInt leaves the
        // value unchanged. This value becomes the reward for the next slot.
        int rnd = Mathf.FloorToInt(UnityEngine.Random.Range(40, 101));
        PlayerPrefs.SetInt("randomNumberVideo", rnd);
        txtBtnFreeCoin.text = Fa.faConvert(" سکه") + PlayerPrefs.GetInt("randomNumberVideo", 60);
        // The TimeSpan is built from the day of the month, hour, minute and second, and four hours
        // are added, which rolls the time over into the day field. For example, day d at 22:30:00
        // becomes d+1 days and 02:30:00. Year and month are taken from the current date without
        // any carry.
        TimeSpan alarmStartTime = new TimeSpan(System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
        TimeSpan durTime = new TimeSpan(0, 4, 0, 0);
        TimeSpan resultTime = durTime + alarmStartTime;
        // Stored as "year,month,day,hour,minute,second" under "videofreecoin" plus the slot number
        // from "nf".
        PlayerPrefs.SetString("videofreecoin" + PlayerPrefs.GetString("nf"), System.DateTime.Now.Year.ToString() + "," + System.DateTime.Now.Month.ToString() + "," + resultTime.Days.ToString() + "," + resultTime.Hours + "," + resultTime.Minutes + "," + resultTime.Seconds);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Unlike the rewarded flows, this one shows no wait panel, waits only 2 seconds and shows no
    /// error panel. If the ad is not ready, nothing happens.
    /// </summary>
    public void StartVideoRound3()
    {
        StartCoroutine(IEStartVideoRound3());
    }

    IEnumerator IEStartVideoRound3()
    {
        if (PlayerPrefs.GetInt(afterRoundZone) == 0)
        {
            LoadAd(afterRoundZone);
            yield return new WaitForSeconds(2f);
        }
        if (PlayerPrefs.GetInt(afterRoundZone) == 1)
        {
            PlayerPrefs.SetInt(afterRoundZone, 0);
            TaplighInterface.Instance.OnAdListener = OnAdResultRound3;
            ShowAd(afterRoundZone);
        }
    }
    /// <summary>
    /// No reward is given for this zone. Click or full view only reports the view, and the handler
    /// does not request a new load of the after-round zone.
    /// </summary>
    private void OnAdResultRound3(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; InsertVideo(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: InsertVideo(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }

    public void BtnTaplighDoublecoin()
    {
        StartCoroutine(IEdoubleCoin());
    }

    /// <summary>
    /// Follows the same load, wait, re-check and show sequence as IEwaitFreeCoin, but for the
    /// double-coin zone.
    /// </summary>
    IEnumerator IEdoubleCoin()
    {
        if (PlayerPrefs.GetInt(doubleCoinZone) == 0)
        {
            panelWait.gameObject.SetActive(true);

            LoadAd(doubleCoinZone);
            yield return new WaitForSeconds(8f);
            panelWait.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt(doubleCoinZone) == 1)
        {
            PlayerPrefs.SetInt(doubleCoinZone, 0);
            TaplighInterface.Instance.OnAdListener = OnAdResultDblCoin;
            ShowAd(doubleCoinZone);
        }
        else
        {
            panelError.gameObject.SetActive(true);
        }
    }
    private void OnAdResultDblCoin(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; GiftDblCoin(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: GiftDblCoin(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }
    /// <summary>
    /// Reports the view, starts the label and coin-image animations, adds coindouble once to the
    /// stored total and copies that total to gameScript.coin. It then preloads the same zone for
    /// the next use.
    /// </summary>
    void GiftDblCoin()
    {
        InsertVideo();
        StartCoroutine(IEcounterScores(coindouble));
        StartCoroutine(gameScript.counterImgCoin(coindouble));
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + coindouble);

        //sound coin
        int random = UnityEngine.Random.Range(0, 10000000) % 4;
        audioSource.clip = audioClipCoin[random];
        audioSource.Play();

        gameScript.coin = PlayerPrefs.GetInt("coin", 0);
        PlayerPrefs.Save();

        LoadAd(doubleCoinZone);
    }
    /// <summary>
    /// Counts the label up by 4 per wait, from n toward 2n, then sets it exactly to 2n. For n = 10
    /// the target is 20: the label shows 14 and 18, the loop stops because 18 + 4 = 22 is not below
    /// 20, and the label is set to 20. For n = 0 the loop is skipped and the label shows "+0".
    /// </summary>
    public IEnumerator IEcounterScores(int numberOfCoinRound)
    {
        displayScore = numberOfCoinRound;
        numberOfCoinRound = numberOfCoinRound + numberOfCoinRound;
        while (displayScore + 4 < numberOfCoinRound)
        {
            // A 0.001-second wait still lasts at least one frame, so the step rate follows the
            // frame rate.
            yield return new WaitForSeconds(.001f);
            displayScore += 4;
            txtCoinDouble.text = "+" + displayScore;
        }
        displayScore = numberOfCoinRound;
        txtCoinDouble.text = "+" + displayScore;
        // The particle object is hidden only after the final value is shown.
        particleCounter.gameObject.SetActive(false);
        displayScore = 0;
    }

    public void BtnTaplighResumeGame()
    {
        StartCoroutine(IEresumeGame());
    }
    /// <summary>
    /// Follows the same load, wait, re-check and show sequence, for the continue-round zone.
    /// </summary>
    IEnumerator IEresumeGame()
    {
        if (PlayerPrefs.GetInt(continueRoundZone) == 0)
        {
            panelWait.gameObject.SetActive(true);

            LoadAd(continueRoundZone);
            yield return new WaitForSeconds(8f);
            panelWait.gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt(continueRoundZone) == 1)
        {
            PlayerPrefs.SetInt(continueRoundZone, 0);
            TaplighInterface.Instance.OnAdListener = OnAdResultResGame;
            ShowAd(continueRoundZone);
        }
        else
        {
            panelError.gameObject.SetActive(true);
        }
    }
    private void OnAdResultResGame(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; GiftResGame(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: GiftResGame(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }
    /// <summary>
    /// Counts one more resume, adds 2 to the stored ball count and saves before calling into the
    /// score and game scripts, which may read these values. The resume and finish panels are closed
    /// after that.
    /// </summary>
    void GiftResGame()
    {
        InsertVideo();
        PlayerPrefs.SetInt("resume", PlayerPrefs.GetInt("resume", 0) + 1);
        PlayerPrefs.SetInt("balls", PlayerPrefs.GetInt("balls", 0) + 2);
        PlayerPrefs.Save();
        scoreScript.resumgame = true;
        scoreScript.startScoreScript();
        scoreScript.showScore.setBall();
        gameScript.txtnumball.text = PlayerPrefs.GetInt("balls", 0).ToString();
        panelresume.gameObject.SetActive(false);
        panelFinishRound.gameObject.SetActive(false);
        imgCoin.gameObject.SetActive(false);
        // If scoreScript.shoot is exactly 10 when the resume is granted, the game moves on to the
        // next round instead of continuing the current one.
        if (scoreScript.shoot == 10)
        {
            gameScript.NextRound();
        }
    }

    public void BtnTaplighBuyDots()
    {
        StartCoroutine(IEbuyDots());
    }
    IEnumerator IEbuyDots()
    {
        // This flow runs only while the stored "fulldot" count is below 4. Once the count reaches
        // 4, the warning panel is shown and no ad is loaded.
        if (PlayerPrefs.GetInt("fulldot", 0) < 4)
        {
            if (PlayerPrefs.GetInt(completeDotePowerUpZone) == 0)
            {
                panelWait.gameObject.SetActive(true);

                LoadAd(completeDotePowerUpZone);
                yield return new WaitForSeconds(8f);
                panelWait.gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt(completeDotePowerUpZone) == 1)
            {
                PlayerPrefs.SetInt(completeDotePowerUpZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultFullDot;
                ShowAd(completeDotePowerUpZone);
            }
            else
            {
                panelError.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    private void OnAdResultFullDot(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; GiftFullDot(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: GiftFullDot(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }
    /// <summary>
    /// Increments the stored count and asks the controller to refresh the power-up text and the
    /// start button. It then preloads the replace-ball zone, not the complete-dots zone, so the
    /// dots zone is loaded again only when a dots flow finds its flag at 0.
    /// </summary>
    void GiftFullDot()
    {
        InsertVideo();
        PlayerPrefs.SetInt("fulldot", PlayerPrefs.GetInt("fulldot", 0) + 1);
        coreController.settxtpowerup();
        coreController.managebtnstart();
        LoadAd(replaceBallPowerupZone);
    }

    public void BtnTaplighBuyDec()
    {
        StartCoroutine(IEbuyDec());
    }
    IEnumerator IEbuyDec()
    {
        // Uses the "decdis" counter with the same limit of 4. The ad comes from the replace-ball
        // zone, which IEbuyDecTime also uses.
        if (PlayerPrefs.GetInt("decdis", 0) < 4)
        {
            if (PlayerPrefs.GetInt(replaceBallPowerupZone) == 0)
            {
                panelWait.gameObject.SetActive(true);

                LoadAd(replaceBallPowerupZone);
                yield return new WaitForSeconds(8f);
                panelWait.gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt(replaceBallPowerupZone) == 1)
            {
                PlayerPrefs.SetInt(replaceBallPowerupZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultDecBall;
                ShowAd(replaceBallPowerupZone);
            }
            else
            {
                panelError.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    private void OnAdResultDecBall(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; GiftDecBall(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: GiftDecBall(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }
    /// <summary>
    /// After the reward, preloads the double-score zone.
    /// </summary>
    void GiftDecBall()
    {
        InsertVideo();
        PlayerPrefs.SetInt("decdis", PlayerPrefs.GetInt("decdis", 0) + 1);
        coreController.settxtpowerup();
        coreController.managebtnstart();
        LoadAd(doubleScorePowerupZone);
    }

    public void BtnTaplighBuyDbl()
    {
        StartCoroutine(IEbuyDbl());
    }
    IEnumerator IEbuyDbl()
    {
        // Uses the "doublescore" counter with the same limit of 4.
        if (PlayerPrefs.GetInt("doublescore", 0) < 4)
        {
            if (PlayerPrefs.GetInt(doubleScorePowerupZone) == 0)
            {
                panelWait.gameObject.SetActive(true);

                LoadAd(doubleScorePowerupZone);
                yield return new WaitForSeconds(8f);
                panelWait.gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt(doubleScorePowerupZone) == 1)
            {
                PlayerPrefs.SetInt(doubleScorePowerupZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultDblScore;
                ShowAd(doubleScorePowerupZone);
            }
            else
            {
                panelError.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    private void OnAdResultDblScore(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; GiftDblScore(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: GiftDblScore(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }
    /// <summary>
    /// Unlike the other power-up gifts, this one starts no preload.
    /// </summary>
    void GiftDblScore()
    {
        InsertVideo();
        PlayerPrefs.SetInt("doublescore", PlayerPrefs.GetInt("doublescore", 0) + 1);
        coreController.settxtpowerup();
        coreController.managebtnstart();
    }

    public void BtnTaplighBuyDotsTime()
    {
        StartCoroutine(IEbuyDotTime());
    }
    /// <summary>
    /// Shares completeDotePowerUpZone and its ready flag with IEbuyDots, but keeps its own
    /// "fulldottime" counter. A show from either flow clears the flag for both.
    /// </summary>
    IEnumerator IEbuyDotTime()
    {
        if (PlayerPrefs.GetInt("fulldottime", 0) < 4)
        {
            if (PlayerPrefs.GetInt(completeDotePowerUpZone) == 0)
            {
                panelWait.gameObject.SetActive(true);

                LoadAd(completeDotePowerUpZone);
                yield return new WaitForSeconds(8f);
                panelWait.gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt(completeDotePowerUpZone) == 1)
            {
                PlayerPrefs.SetInt(completeDotePowerUpZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultFullDotTime;
                ShowAd(completeDotePowerUpZone);
            }
            else
            {
                panelError.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    private void OnAdResultFullDotTime(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; GiftFullDotTime(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: GiftFullDotTime(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }
    /// <summary>
    /// The Time variants refresh the start button through manageBtnStartTime instead of
    /// managebtnstart.
    /// </summary>
    void GiftFullDotTime()
    {
        InsertVideo();
        PlayerPrefs.SetInt("fulldottime", PlayerPrefs.GetInt("fulldottime", 0) + 1);
        coreController.settxtpowerup();
        coreController.manageBtnStartTime();
        LoadAd(replaceBallPowerupZone);
    }

    public void BtnTaplighBuyDblTime()
    {
        StartCoroutine(IEbuyDblTime());
    }
    IEnumerator IEbuyDblTime()
    {
        // Shares the double-score zone and its flag with IEbuyDbl, but keeps its own "dbltime"
        // counter.
        if (PlayerPrefs.GetInt("dbltime", 0) < 4)
        {
            if (PlayerPrefs.GetInt(doubleScorePowerupZone) == 0)
            {
                panelWait.gameObject.SetActive(true);

                LoadAd(doubleScorePowerupZone);
                yield return new WaitForSeconds(8f);
                panelWait.gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt(doubleScorePowerupZone) == 1)
            {
                PlayerPrefs.SetInt(doubleScorePowerupZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultDblScoreTime;
                ShowAd(doubleScorePowerupZone);
            }
            else
            {
                panelError.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    private void OnAdResultDblScoreTime(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; GiftDblScoreTime(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: GiftDblScoreTime(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }
    /// <summary>
    /// Like GiftDblScore, this gift starts no preload.
    /// </summary>
    void GiftDblScoreTime()
    {
        InsertVideo();
        PlayerPrefs.SetInt("dbltime", PlayerPrefs.GetInt("dbltime", 0) + 1);
        coreController.settxtpowerup();
        coreController.manageBtnStartTime();
    }

    public void BtnTaplighBuyIncTime()
    {
        StartCoroutine(IEbuyIncTime());
    }
    IEnumerator IEbuyIncTime()
    {
        // This is the only flow that uses addTimePowerUpZone. The zone is preloaded by
        // GiftDecBallTime and by its own load step.
        if (PlayerPrefs.GetInt("inctime", 0) < 4)
        {
            if (PlayerPrefs.GetInt(addTimePowerUpZone) == 0)
            {
                panelWait.gameObject.SetActive(true);

                LoadAd(addTimePowerUpZone);
                yield return new WaitForSeconds(8f);
                panelWait.gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt(addTimePowerUpZone) == 1)
            {
                PlayerPrefs.SetInt(addTimePowerUpZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultAddTime;
                ShowAd(addTimePowerUpZone);
            }
            else
            {
                panelError.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    private void OnAdResultAddTime(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; GiftAddTime(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: GiftAddTime(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }
    /// <summary>
    /// The counter is increased before the view is reported. The two steps are independent, so
    /// their order does not change the result.
    /// </summary>
    void GiftAddTime()
    {
        PlayerPrefs.SetInt("inctime", PlayerPrefs.GetInt("inctime", 0) + 1);
        InsertVideo();
        coreController.settxtpowerup();
        coreController.manageBtnStartTime();
        LoadAd(doubleScorePowerupZone);
    }

    public void BtnTaplighBuyDecTime()
    {
        StartCoroutine(IEbuyDecTime());
    }
    IEnumerator IEbuyDecTime()
    {
        // Shares the replace-ball zone with IEbuyDec, but keeps its own "dectime" counter.
        if (PlayerPrefs.GetInt("dectime", 0) < 4)
        {
            if (PlayerPrefs.GetInt(replaceBallPowerupZone) == 0)
            {
                panelWait.gameObject.SetActive(true);

                LoadAd(replaceBallPowerupZone);
                yield return new WaitForSeconds(8f);
                panelWait.gameObject.SetActive(false);
            }
            if (PlayerPrefs.GetInt(replaceBallPowerupZone) == 1)
            {
                PlayerPrefs.SetInt(replaceBallPowerupZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultDecBallTime;
                ShowAd(replaceBallPowerupZone);
            }
            else
            {
                panelError.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    private void OnAdResultDecBallTime(AdResult result, String token)
    {
        String toastMsg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case AdResult.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            case AdResult.NO_AD_READY: toastMsg += "No Ad Ready"; break;
            case AdResult.NO_INTERNET_ACSSES: toastMsg += "No Internet Access"; break;
            case AdResult.AD_VIEWED_COMPLETELY: toastMsg += "Ad View Completelty"; break;
            case AdResult.AD_CLICKED: toastMsg += "Ad Clicked"; GiftDecBallTime(); break;
            case AdResult.AD_IMAGE_CLOSED: toastMsg += "Ad Image Closed"; break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW: GiftDecBallTime(); break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW: toastMsg += "Ad Video Closed On View"; break;
        }
        Debug.Log(toastMsg);
    }
    void GiftDecBallTime()
    {
        InsertVideo();
        PlayerPrefs.SetInt("dectime", PlayerPrefs.GetInt("dectime", 0) + 1);
        coreController.settxtpowerup();
        coreController.manageBtnStartTime();
        LoadAd(addTimePowerUpZone);
    }

    /// <summary>
    /// Posts the stored "userid", or 0 if none is stored, as a form field. The outcome is only
    /// logged: a failed request does not take back the reward and is not retried.
    /// </summary>
    IEnumerator IEinsertVideo()
    {
        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("userid", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/client/BasketballGame/StoreVideo/Video.php", wwwForm);
        // Yielding on the WWW object suspends the coroutine until the request completes or fails.
        yield return _www;
        if (_www.error == null)
        {
            Debug.Log("<<<InsertVideo>>>>");
        }
        else
        {
            Debug.Log(_www.error);
        }
    }
    public void InsertVideo()
    {
        StartCoroutine(IEinsertVideo());
    }


    /// <summary>
    /// Every load call reassigns both load listeners to the same two methods, so they are in place
    /// no matter which flow loads first. The SDK passes the unit code back to those listeners,
    /// which use it as the flag key.
    /// </summary>
    public void LoadAd(String unitCode)
    {
        Debug.Log("LoadAD" + unitCode);
        TaplighInterface.Instance.OnLoadReadyListener = OnAdReady;
        TaplighInterface.Instance.OnLoadErrorListener = OnLoadError;
        TaplighInterface.Instance.LoadAd(unitCode);
    }

    public void ShowAd(String unitCode)
    {
        Debug.Log("showAD" + unitCode);
        TaplighInterface.Instance.ShowAd(unitCode);
    }

    public void SetTestMode(bool IsTest)
    {
        TaplighInterface.Instance.SetTestEnable(IsTest);
    }

    /// <summary>
    /// Sets the flag that the waiting coroutines read after their fixed wait. A ready callback that
    /// arrives after the wait has ended still sets the flag, so it is used on the next press.
    /// </summary>
    private void OnAdReady(String unit, String token)
    {
        PlayerPrefs.SetInt(unit, 1);
        Debug.Log("LOAD SUCCESSFULL. THE TOKEN IS : " + token);
        Debug.Log("LOAD SUCCESSFULL. THE UNIT IS : " + unit);
    }

    private void OnLoadError(String unit, LoadErrorStatus error)
    {
        // The flag is reset for every error, so a show is never attempted on a failed load.
        PlayerPrefs.SetInt(unit, 0);
        String toastMsg = "On Load Error : ";
        switch (error)
        {
            case LoadErrorStatus.NO_INTERNET_ACCSSES: toastMsg += "No Internet Access"; break;
            case LoadErrorStatus.BAD_TOKEN_USED: toastMsg += "Bad Token Used"; break;
            case LoadErrorStatus.AD_UNIT_DISABLED: toastMsg += "Ad Unit Disabled"; break;
            case LoadErrorStatus.AD_UNIT_NOT_FOUND: toastMsg += "Ad Unit Not Found"; break;
            case LoadErrorStatus.INTERNAL_ERROR: toastMsg += "Internal Error"; break;
            // For these two statuses the load is requested again at once, with no delay and no
            // limit. A zone keeps retrying until a load succeeds or a different error arrives.
            case LoadErrorStatus.NO_AD_READY: LoadAd(unit); toastMsg += "No Ad Ready"; break;
            case LoadErrorStatus.AD_UNIT_NOT_READY: LoadAd(unit); toastMsg += "Ad Unit Not Ready"; break;
        }
        Debug.Log(toastMsg);
    }

    /// <summary>
    /// Splits the input at the first ';' and returns two parts: the text before it, and the rest
    /// after skipping the run of ';' that follows. For example, "a;;b;c" gives "a" and "b;c". The
    /// input must contain ';'. Otherwise IndexOf returns -1 and Substring(0, -1) throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    List<string> GetResultArguments(string result)
    {
        List<string> arguments = new List<string>();
        int indexer = result.IndexOf(';');
        arguments.Add(result.Substring(0, indexer));
        Debug.Log("First Message : " + arguments[0]);
        for (; indexer < result.Length; indexer++)
        {
            if (result[indexer] != ';')
                break;
        }
        arguments.Add(result.Substring(indexer));
        Debug.Log("First Message : " + arguments[1]);
        return arguments;
    }

    private void OnVerifyListener(TokenResult tokenResult)
    {
        switch (tokenResult)
        {
            case TokenResult.INTERNAL_ERROR: break;
            case TokenResult.NOT_USED: break;
            case TokenResult.SUCCESS: break;
            case TokenResult.TOKEN_EXPIRED: break;
            case TokenResult.TOKEN_NOT_FOUND: break;
        }
    }
    /// <summary>
    /// Saves the new coin total first and only then animates the label, so stopping the coroutine
    /// early still keeps the reward. The label counts up by 1 every 0.01 seconds or longer. For
    /// example, going from 150 to 210 takes 60 steps, and at the end the label is set to the stored
    /// total.
    /// </summary>
    IEnumerator IEPlusCoin(int coinPlus)
    {
        displayScore = PlayerPrefs.GetInt("coin");
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + coinPlus);
        coinPlus = PlayerPrefs.GetInt("coin");
        while (displayScore < coinPlus)
        {
            displayScore++;
            txtCoin.text = displayScore.ToString();
            yield return new WaitForSeconds(.01f);
        }
        displayScore = 0;
        txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
    }
}
