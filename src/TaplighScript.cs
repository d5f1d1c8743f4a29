/*
 * Runs the game's rewarded-ad features through the Tapligh SDK: free coins, a three-step coin
 * ladder, a free ball and capped power-up purchases. Each feature follows one chain. A public
 * button method starts a coroutine that checks a ready flag for the feature's zone and waits for a
 * load if needed. The coroutine then points the SDK's single OnAdListener at that feature's result
 * handler and shows the ad, and the handler calls a Gift method on a click or a fully watched
 * video. Ready flags are PlayerPrefs ints keyed by the zone ID strings and are written by
 * OnAdReady and OnLoadError, so a zone must be loaded through LoadAd before its button can show
 * anything.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;
using System.Text;
using Backtory.Core;
using System.Security.Cryptography;
using UnityEngine.UI;


/// <summary>
/// Scene component that holds the UI references the ad rewards update, plus the zone IDs used both
/// as SDK unit codes and as PlayerPrefs keys.
/// </summary>
public class TaplighScript : MonoBehaviour {

    /// <summary>
    /// Label on the free-coin button; BtnTaplighFreeCoin switches its text once all three free-coin
    /// slots are used.
    /// </summary>
    public Text txtpstore;
    public Text Coin;
    /// <summary>
    /// Shows the coin amount the next free-coin video will pay, taken from the "randomNumberVideo"
    /// pref written in GiftFreeCoin.
    /// </summary>
    public Text txtBtnFreeCoin;
    public Button btnfreecoinvideo;

    public GameObject panelVideo;
    public GameObject panelWait;
    public GameObject panelError;
    public GameObject btnSelectBall4;

    public GameObject btnBuyBall4;
    public GameObject btnSelectBall4Panel;
    public GameObject btnBuyBall4Panel;
    public Text txtPanelVideo;

    public MainController mainController;
    public GameObject panelWarningPowerUp;
    public AudioSource audioSource;
    /// <summary>
    /// GiftFreeCoin picks an index from 0 to 3, so this array needs at least four clips.
    /// </summary>
    public AudioClip[] audioClipCoin;


    /// <summary>
    /// Running value for the coin count-up animation in IEPlusCoin; it is reset to 0 when each
    /// animation ends.
    /// </summary>
    private int displayScore = 0;
    /// <summary>
    /// Each zone string is passed to the SDK as a unit code and also serves as the PlayerPrefs key
    /// of that zone's ready flag: 1 after OnAdReady, 0 after OnLoadError or after being consumed by
    /// a show. Some zones serve two power-ups, so both share one flag.
    /// </summary>
    private string completeDotePowerUpZone = "YOUR_COMPLETE_DOT_ZONE_ID";
    private string freeCoinZone = "YOUR_FREE_COIN_ZONE_ID";
    private string freeBallZone = "YOUR_FREE_BALL_ZONE_ID";
    private string addTimePowerUpZone = "YOUR_ADD_TIME_ZONE_ID";
    private string replaceBallPowerupZone = "YOUR_REPLACE_BALL_ZONE_ID";
    private string doubleScorePowerupZone = "YOUR_DOUBLE_SCORE_ZONE_ID";
    /// <summary>
    /// The three step zones match the "videocoin" states used by IEwaitVideoStep: state 0 or 1 uses
    /// step 1, state 2 uses step 2 and state 3 uses step 3.
    /// </summary>
    private string freecoinstep1Zone = "YOUR_FREE_COIN_STEP1_ZONE_ID";
    private string freecoinstep2Zone = "YOUR_FREE_COIN_STEP2_ZONE_ID";
    private string freecoinstep3Zone = "YOUR_FREE_COIN_STEP3_ZONE_ID";
    private string sdkToken = "YOUR_TAPLIGH_SDK_TOKEN";


    // Use this for initialization
    void Start()
    {
        // PlayerPrefs keeps values across launches, but a loaded ad does not, so every ready flag
        // is cleared before any load of this session can set it again.
        PlayerPrefs.SetInt(completeDotePowerUpZone, 0);
        PlayerPrefs.SetInt(freeCoinZone, 0);
        PlayerPrefs.SetInt(freeBallZone, 0);
        PlayerPrefs.SetInt(addTimePowerUpZone, 0);
        PlayerPrefs.SetInt(replaceBallPowerupZone, 0);
        PlayerPrefs.SetInt(doubleScorePowerupZone, 0);
        PlayerPrefs.SetInt(freecoinstep1Zone, 0);
        PlayerPrefs.SetInt(freecoinstep2Zone, 0);
        PlayerPrefs.SetInt(freecoinstep3Zone, 0);
        // The SDK is initialized with the token before the first LoadAd below, because loads
        // depend on it.
        TaplighInterface.Instance.InitializeTapligh(sdkToken);
        // Traced in GetResultArguments: "0;;;" splits into "0" and an empty string.
        List<string> myResults = GetResultArguments("0;;;");
        SetTestMode(false);
        Debug.Log("videoCoin: " +  PlayerPrefs.GetInt("videocoin"));
        // Preloads the zone the player will need first: the step-1 zone while the ladder is still
        // at state 0, and the regular free-coin zone otherwise.
        if (PlayerPrefs.GetInt("videocoin", 0) == 0)
        {
            LoadAd(freecoinstep1Zone);
        }
        else
        {
            LoadAd(freeCoinZone);
        }
    }

    #region   =========FREE COIN==========

    /// <summary>
    /// Updates the button first, then claims the first free-coin slot still at 0 and starts the ad
    /// for it. When all three slots are 1, the button is disabled and none of the branches below
    /// runs, so no ad starts.
    /// </summary>
    public void BtnTaplighFreeCoin()
    {
        //===============allowTime
        if (PlayerPrefs.GetInt("freecoin1", 0) == 1 && PlayerPrefs.GetInt("freecoin2", 0) == 1 && PlayerPrefs.GetInt("freecoin3", 0) == 1)
        {
            txtpstore.text = Fa.faConvert("تا دقایقی دیگر...");
            txtpstore.fontSize = 20;
            btnfreecoinvideo.interactable = false;
        }
        else
        {
            txtpstore.text = Fa.faConvert("رایگان");
            btnfreecoinvideo.interactable = true;
        }
        //==============timings
        if (PlayerPrefs.GetInt("freecoin1", 0) == 0)
        {
            // Slots are taken in order 1, 2, 3; GiftFreeCoin later sets the chosen slot to 1 so
            // the next press moves on to the next slot.
            setfreecoin("freecoin1", "1");
        }
        else if (PlayerPrefs.GetInt("freecoin2", 0) == 0)
        {
            setfreecoin("freecoin2", "2");
        }
        else if (PlayerPrefs.GetInt("freecoin3", 0) == 0)
        {
            setfreecoin("freecoin3", "3");
        }
        // Save is called explicitly so the slot state is on disk even if the app closes before
        // Unity's own save.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Keeps the slot key in "pp" and its number in "nf" because GiftFreeCoin runs later from the
    /// ad callback and has no arguments; it reads both back from there.
    /// </summary>
    void setfreecoin(string PPfreecoin,string numFreeCoin)
    {
        PlayerPrefs.SetString("pp", PPfreecoin);
        PlayerPrefs.SetString("nf", numFreeCoin);
        StartCoroutine(IEwaitFreeCoin());
    }
    /// <summary>
    /// Shows the free-coin ad if its zone is ready. If it is not ready, the coroutine shows the
    /// wait panel, requests a load, waits 8 seconds and checks again. A ready flag set by OnAdReady
    /// during the wait lets the show go ahead; otherwise the error panel opens.
    /// </summary>
    IEnumerator IEwaitFreeCoin()
    {
        Debug.Log("taplighAvailale: " + PlayerPrefs.GetInt(freeCoinZone));
        if (PlayerPrefs.GetInt(freeCoinZone) == 0) { panelWait.SetActive(true); LoadAd(freeCoinZone); yield return new WaitForSeconds(8); panelWait.SetActive(false); }
        if (PlayerPrefs.GetInt(freeCoinZone) == 1)
        {
            // The flag is consumed before showing, so the same loaded ad is not treated as ready
            // again and a new load must report success before the next show.
            PlayerPrefs.SetInt(freeCoinZone, 0);
            // OnAdListener is one shared slot on the SDK instance, and the last assignment wins;
            // setting it just before ShowAd sends this ad's result to the free-coin handler.
            TaplighInterface.Instance.OnAdListener = OnAdResultFreeCoin;
            ShowAd(freeCoinZone);
        }
        else { panelError.SetActive(true); }
    }
    /// <summary>
    /// Translates the SDK result into a log line and grants the reward only for a click or a video
    /// closed after a full view; every other result only logs.
    /// </summary>
    void OnAdResultFreeCoin(AdResult result, string token)
    {
        string message = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                message += "No Ad Ready";
                // Of all the result handlers, only the free-coin one requests a fresh load when
                // the SDK reports no ad ready.
                LoadAd(freeCoinZone);
                break;
            case AdResult.NO_INTERNET_ACSSES:
                message += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                message += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                message += "Ad Clicked";
                GiftFreeCoin();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                message += "Ad Image Closed";
                break;
            // No text is added here, so this result logs the bare "Ad Result : " prefix.
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                GiftFreeCoin();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                message += "Ad Video Closed On View";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Grants one free-coin reward. It starts the next load right away, reports the view, marks the
    /// slot saved by setfreecoin, pays the amount drawn on the previous reward (60 the first time)
    /// and plays a coin sound. It then draws the next amount and stores when this slot becomes
    /// available again.
    /// </summary>
    void GiftFreeCoin()
    {
        LoadAd(freeCoinZone);
        InsertVideo();
        // Marks the slot whose key setfreecoin stored, such as "freecoin2", as used.
        PlayerPrefs.SetInt(PlayerPrefs.GetString("pp"), 1);
        // StartCoroutine runs IEPlusCoin up to its first yield at once, so the new coin total is
        // already written when PlayerPrefs.Save runs at the end of this method.
        StartCoroutine(IEPlusCoin(PlayerPrefs.GetInt("randomNumberVideo", 60)));
        // The modulo maps the draw to an index from 0 to 3.
        int index = UnityEngine.Random.Range(0, 10000000) % 4;
        audioSource.clip = audioClipCoin[index];
        audioSource.Play();
        // Random.Range with int arguments excludes the upper bound, so the next reward falls
        // between 40 and 100 coins.
        int randomNumber = Mathf.FloorToInt(UnityEngine.Random.Range(40, 101));
        PlayerPrefs.SetInt("randomNumberVideo", randomNumber);
        txtBtnFreeCoin.text = Fa.faConvert(" سکه") + PlayerPrefs.GetInt("randomNumberVideo", 60);
        // Builds a span from the current day of the month and time, then adds 4 hours, so the hour
        // can carry over into the day. For example, day 15 at 22:30:10 gives 16 days 02:30:10.
        TimeSpan time = new TimeSpan(DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        TimeSpan timeAllowGetBox = new TimeSpan(0, 4, 0, 0);
        TimeSpan sum = timeAllowGetBox + time;
        // Stored as "year,month,day,hour,minute,second" under "videofreecoin" plus the slot
        // number; with the example above, slot 2 gets "videofreecoin2" set to year, month, 16, 2,
        // 30, 10.
        PlayerPrefs.SetString("videofreecoin" + PlayerPrefs.GetString("nf"), DateTime.Now.Year + "," + DateTime.Now.Month + "," + (sum).Days + "," + (sum).Hours + "," + (sum).Minutes + "," + (sum).Seconds);
        PlayerPrefs.Save();
    }
    #endregion

    #region --------get video-----------
    /// <summary>
    /// Entry point for the three-step coin ladder; the "videocoin" pref decides which step's zone
    /// is used.
    /// </summary>
    public void BtnTaplighVideoStep()
    {
        Debug.Log("Playerprefs videocoin>>>>" + PlayerPrefs.GetInt("videocoin", 0));
        StartCoroutine(IEwaitVideoStep());
    }
    /// <summary>
    /// Same wait-then-show pattern as the free-coin coroutine, but with a 6-second wait and one
    /// branch per ladder state. States above 3, such as 4 after the ladder ends, match no branch,
    /// so the coroutine does nothing.
    /// </summary>
    private IEnumerator IEwaitVideoStep()
    {
        // State 0 (never started) and state 1 are both treated as the first step.
        if(PlayerPrefs.GetInt("videocoin", 0) == 1 || PlayerPrefs.GetInt("videocoin", 0) == 0)
        {
            // The wait panel stays up while the load request runs; the flag is read again after
            // the wait.
            if (PlayerPrefs.GetInt(freecoinstep1Zone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(freecoinstep1Zone); yield return new WaitForSeconds(6); panelWait.SetActive(false); }
            if (PlayerPrefs.GetInt(freecoinstep1Zone) == 1)
            {
                PlayerPrefs.SetInt(freecoinstep1Zone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultCoinStep;
                ShowAd(freecoinstep1Zone);

            }
            else
            {
                panelError.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("videocoin", 0) == 2)
        {
            // Second step, reached after GiftCoinStep moved "videocoin" to 2.
            if (PlayerPrefs.GetInt(freecoinstep2Zone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(freecoinstep2Zone); yield return new WaitForSeconds(6); panelWait.SetActive(false); }
            if (PlayerPrefs.GetInt(freecoinstep2Zone) == 1)
            {
                PlayerPrefs.SetInt(freecoinstep2Zone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultCoinStep;
                ShowAd(freecoinstep2Zone);
            }
            else
            {
                panelError.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("videocoin", 0) == 3)
        {
            // Last step, reached at state 3; its reward moves the ladder to 4, which ends it.
            if (PlayerPrefs.GetInt(freecoinstep3Zone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(freecoinstep3Zone); yield return new WaitForSeconds(6); panelWait.SetActive(false); }
            if (PlayerPrefs.GetInt(freecoinstep3Zone) == 1)
            {
                PlayerPrefs.SetInt(freecoinstep3Zone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultCoinStep;
                ShowAd(freecoinstep3Zone);
            }
            else
            {
                panelError.SetActive(true);
            }
        }

    }
    /// <summary>
    /// All three ladder zones report here; unlike the free-coin handler, a no-ad-ready result does
    /// not trigger a reload.
    /// </summary>
    void OnAdResultCoinStep(AdResult result, string token)
    {
        string message = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                message += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                message += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                message += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                message += "Ad Clicked";
                GiftCoinStep();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                message += "Ad Image Closed";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                GiftCoinStep();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                message += "Ad Video Closed On View";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Advances the ladder by one step and pays for it. State 0 or 1 pays 20 coins and moves to 2,
    /// state 2 pays 30 and moves to 3, and state 3 pays 50 and moves to 4. Each step except the
    /// last reopens the video panel with the next offer and preloads the next step's zone.
    /// </summary>
    void GiftCoinStep()
    {
        Debug.Log("start request ad Playerprefs videocoin>>>>" + PlayerPrefs.GetInt("videocoin", 0));
        if (PlayerPrefs.GetInt("videocoin", 0) == 1 || PlayerPrefs.GetInt("videocoin", 0) == 0)
        {
            // The state is moved forward before the payout, so a second callback for the same ad
            // lands in the next branch instead of repeating this step.
            PlayerPrefs.SetInt("videocoin", 2);
            txtPanelVideo.text = Fa.faConvert("آیا مایلید با دیدن فیلم 30 سکه بدست بیاری؟");
            panelVideo.SetActive(true);
            StartCoroutine(IEPlusCoin(20));
            LoadAd(freecoinstep2Zone);
        }
        else if (PlayerPrefs.GetInt("videocoin", 0) == 2)
        {
            PlayerPrefs.SetInt("videocoin", 3);
            txtPanelVideo.text = Fa.faConvert("آیا مایلید با دیدن فیلم 50 سکه بدست بیاری؟");
            panelVideo.SetActive(true);
            StartCoroutine(IEPlusCoin(30));
            LoadAd(freecoinstep3Zone);
        }
        else if (PlayerPrefs.GetInt("videocoin", 0) == 3)
        {
            // Final step: the panel is hidden because no further step exists, and the regular
            // free-coin zone is preloaded since the ladder no longer uses its own zones.
            panelVideo.SetActive(false);
            PlayerPrefs.SetInt("videocoin", 4);
            StartCoroutine(IEPlusCoin(50));
            LoadAd(freeCoinZone);
        }
        // One Save after the branch covers both the new ladder state and the coin total that
        // IEPlusCoin wrote before its first yield.
        PlayerPrefs.Save();
        InsertVideo();
    }

    #endregion
    #region _________FREE BALL_________
    /// <summary>
    /// Starts the rewarded ad that unlocks ball 4.
    /// </summary>
    public void BtnTaplighFreeBall()
    {
        StartCoroutine(IEbuyBall());
    }
    private IEnumerator IEbuyBall()
    {
        // Waits 8 seconds for a load when the zone isn't ready, like the other feature coroutines.
        if (PlayerPrefs.GetInt(freeBallZone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(freeBallZone);  yield return new WaitForSeconds(8); panelWait.SetActive(false); }
        if (PlayerPrefs.GetInt(freeBallZone) == 1)
        {
            PlayerPrefs.SetInt(freeBallZone, 0);
            TaplighInterface.Instance.OnAdListener = OnAdResultFreeBall;
            ShowAd(freeBallZone);
        }
        else { panelError.gameObject.SetActive(true); }
    }
    /// <summary>
    /// Routes a click or a full video view of the free-ball ad to GiftFreeBall; every other result
    /// only logs.
    /// </summary>
    void OnAdResultFreeBall(AdResult result, string token)
    {
        string message = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                message += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                message += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                message += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                message += "Ad Clicked";
                GiftFreeBall();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                message += "Ad Image Closed";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                GiftFreeBall();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                message += "Ad Video Closed On View";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Unlocks ball 4 and swaps the buy buttons for the select buttons, both in the store and on
    /// the panel.
    /// </summary>
    void GiftFreeBall()
    {
        InsertVideo();
        // The key is built by concatenation as "getBall4"; the unlock is read back under that key.
        PlayerPrefs.SetInt("getBall" + 4 , 1);
        PlayerPrefs.Save();
        btnBuyBall4.gameObject.SetActive(false);
        btnSelectBall4.gameObject.SetActive(true);
        btnSelectBall4Panel.gameObject.SetActive(true);
        btnBuyBall4Panel.gameObject.SetActive(false);
    }
    #endregion

    #region -----Powerps----
    /// <summary>
    /// Starts the complete-dot power-up purchase, which pays with an ad instead of coins.
    /// </summary>
    public void BtnTaplighBuyDots()
    {
        StartCoroutine(IEbuyDots());
    }
    /// <summary>
    /// The ad is offered only while the "fulldot" count is below 4. Grants happen only after this
    /// check passes, so this path raises the count to at most 4; at 4 the warning panel opens
    /// instead.
    /// </summary>
    private IEnumerator IEbuyDots()
    {
        if (PlayerPrefs.GetInt("fulldot", 0) < 4)
        {
            if (PlayerPrefs.GetInt(completeDotePowerUpZone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(completeDotePowerUpZone); yield return new WaitForSeconds(8); panelWait.SetActive(false); }
            if (PlayerPrefs.GetInt(completeDotePowerUpZone) == 1)
            {
                PlayerPrefs.SetInt(completeDotePowerUpZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultFullDot;
                ShowAd(completeDotePowerUpZone);
            }
            else { panelError.gameObject.SetActive(true); }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Routes a click or a full view of the complete-dot ad to GiftFullDot.
    /// </summary>
    void OnAdResultFullDot(AdResult result, string token)
    {
        string message = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                message += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                message += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                message += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                message += "Ad Clicked";
                GiftFullDot();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                message += "Ad Image Closed";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                GiftFullDot();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                message += "Ad Video Closed On View";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Adds one complete-dot power-up, refreshes the power-up text and start button through
    /// MainController, and preloads the replace-ball zone that the next power-up button uses.
    /// </summary>
    void GiftFullDot()
    {
        InsertVideo();
        PlayerPrefs.SetInt("fulldot", PlayerPrefs.GetInt("fulldot", 0) + 1);
        mainController.settxtpowerup();
        mainController.managebtnstart();
        LoadAd(replaceBallPowerupZone);

    }
    /// <summary>
    /// Starts the replace-ball power-up purchase, counted in "decdis".
    /// </summary>
    public void BtnTaplighBuyDec()
    {
        StartCoroutine(IEbuyDec());
    }
    private IEnumerator IEbuyDec()
    {
        
        // Same cap of 4 as the other power-ups; the replace-ball zone flag is shared with the
        // time-mode version in IEbuyDecTime.
        if (PlayerPrefs.GetInt("decdis", 0) < 4)
        {
            if (PlayerPrefs.GetInt(replaceBallPowerupZone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(replaceBallPowerupZone); yield return new WaitForSeconds(8); panelWait.SetActive(false); }
            if (PlayerPrefs.GetInt(replaceBallPowerupZone) == 1)
            {
                PlayerPrefs.SetInt(replaceBallPowerupZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultDecBall;
                ShowAd(replaceBallPowerupZone);
            }
            else { panelError.gameObject.SetActive(true); }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Routes a click or a full view of the replace-ball ad to GiftDecBall.
    /// </summary>
    void OnAdResultDecBall(AdResult result, string token)
    {
        string message = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                message += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                message += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                message += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                message += "Ad Clicked";
                GiftDecBall();
               
                break;
            case AdResult.AD_IMAGE_CLOSED:
                message += "Ad Image Closed";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                GiftDecBall();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                message += "Ad Video Closed On View";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Adds one to "decdis", refreshes MainController's power-up display and preloads the
    /// double-score zone.
    /// </summary>
    void GiftDecBall()
    {
        InsertVideo();
        PlayerPrefs.SetInt("decdis", PlayerPrefs.GetInt("decdis", 0) + 1);
        mainController.settxtpowerup();
        mainController.managebtnstart();
        LoadAd(doubleScorePowerupZone);

    }

    /// <summary>
    /// Starts the double-score power-up purchase, counted in "doublescore".
    /// </summary>
    public void BtnTaplighBuyDbl()
    {
        StartCoroutine(IEbuyDbl());
    }
    private IEnumerator IEbuyDbl()
    {
        // Capped at 4, like the other power-ups; the double-score zone flag is shared with
        // IEbuyDblTime.
        if (PlayerPrefs.GetInt("doublescore", 0) < 4)
        {
            if (PlayerPrefs.GetInt(doubleScorePowerupZone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(doubleScorePowerupZone); yield return new WaitForSeconds(8); panelWait.SetActive(false); }  
            if (PlayerPrefs.GetInt(doubleScorePowerupZone) == 1)
            {
                PlayerPrefs.SetInt(doubleScorePowerupZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultDblScore;
                ShowAd(doubleScorePowerupZone);
            }
            else { panelError.gameObject.SetActive(true); }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Routes a click or a full view of the double-score ad to GiftDblScore.
    /// </summary>
    void OnAdResultDblScore(AdResult result, string token)
    {
        string message = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                message += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                message += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                message += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                message += "Ad Clicked";
                GiftDblScore();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                message += "Ad Image Closed";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                GiftDblScore();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                message += "Ad Video Closed On View";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Adds one double-score power-up and refreshes the display; unlike the other power-up gifts it
    /// starts no preload.
    /// </summary>
    void GiftDblScore()
    {
        InsertVideo();
        PlayerPrefs.SetInt("doublescore", PlayerPrefs.GetInt("doublescore", 0) + 1);
        mainController.settxtpowerup();
        mainController.managebtnstart();

    }


    /// <summary>
    /// Time-mode counterpart of BtnTaplighBuyDots, with its own counter "fulldottime".
    /// </summary>
    public void BtnTaplighBuyDotsTime()
    {
        StartCoroutine(IEbuyDotTime());
    }
    private IEnumerator IEbuyDotTime()
    {
        // The time-mode counter has its own cap of 4, separate from "fulldot".
        if (PlayerPrefs.GetInt("fulldottime", 0) < 4)
        {
            // Uses the same complete-dot zone and ready flag as IEbuyDots, so a load made for
            // either button serves both.
            if (PlayerPrefs.GetInt(completeDotePowerUpZone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(completeDotePowerUpZone); yield return new WaitForSeconds(8); panelWait.SetActive(false); }
            if (PlayerPrefs.GetInt(completeDotePowerUpZone) == 1)
            {
                PlayerPrefs.SetInt(completeDotePowerUpZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultFullDotTime;
                ShowAd(completeDotePowerUpZone);
            }
            else { panelError.gameObject.SetActive(true); }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Routes a click or a full view to GiftFullDotTime.
    /// </summary>
    void OnAdResultFullDotTime(AdResult result, string token)
    {
        string message = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                message += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                message += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                message += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                message += "Ad Clicked";
                GiftFullDotTime();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                message += "Ad Image Closed";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                GiftFullDotTime();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                message += "Ad Video Closed On View";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Adds one to "fulldottime", refreshes the power-up text and preloads the replace-ball zone.
    /// </summary>
    void GiftFullDotTime()
    {
        InsertVideo();
        PlayerPrefs.SetInt("fulldottime", PlayerPrefs.GetInt("fulldottime", 0) + 1);
        mainController.settxtpowerup();
        // Time-mode gifts refresh the start button through manageBtnStartTime instead of
        // managebtnstart.
        mainController.manageBtnStartTime();
        LoadAd(replaceBallPowerupZone);
    }

    /// <summary>
    /// Time-mode double-score purchase, counted in "dbltime".
    /// </summary>
    public void BtnTaplighBuyDblTime()
    {
        StartCoroutine(IEbuyDblTime());
    }
    private IEnumerator IEbuyDblTime()
    {
        // Cap of 4 for "dbltime"; the double-score zone flag is shared with IEbuyDbl.
        if (PlayerPrefs.GetInt("dbltime", 0) < 4)
        {
            if (PlayerPrefs.GetInt(doubleScorePowerupZone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(doubleScorePowerupZone); yield return new WaitForSeconds(8); panelWait.SetActive(false); }
            if (PlayerPrefs.GetInt(doubleScorePowerupZone) == 1)
            {
                PlayerPrefs.SetInt(doubleScorePowerupZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultDblScoreTime;
                ShowAd(doubleScorePowerupZone);
            }
            else { panelError.gameObject.SetActive(true); }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Routes a click or a full view to GiftDblScoreTime.
    /// </summary>
    void OnAdResultDblScoreTime(AdResult result, string token)
    {
        string message = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                message += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                message += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                message += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                message += "Ad Clicked";
                GiftDblScoreTime();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                message += "Ad Image Closed";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                GiftDblScoreTime();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                message += "Ad Video Closed On View";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Adds one to "dbltime" and refreshes the time-mode display; no zone is preloaded afterwards.
    /// </summary>
    void GiftDblScoreTime()
    {
        InsertVideo();
        PlayerPrefs.SetInt("dbltime", PlayerPrefs.GetInt("dbltime", 0) + 1);
        mainController.settxtpowerup();
        mainController.manageBtnStartTime();
    }


    /// <summary>
    /// Time-mode add-time purchase, counted in "inctime"; it is the only feature that uses the
    /// add-time zone.
    /// </summary>
    public void BtnTaplighBuyIncTime()
    {
        StartCoroutine(IEbuyIncTime());
    }
    private IEnumerator IEbuyIncTime()
    {
        // Capped at 4, like the other power-ups.
        if (PlayerPrefs.GetInt("inctime", 0) < 4)
        {
            if (PlayerPrefs.GetInt(addTimePowerUpZone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(addTimePowerUpZone);  yield return new WaitForSeconds(8); panelWait.SetActive(false); }
            if (PlayerPrefs.GetInt(addTimePowerUpZone) == 1)
            {

                PlayerPrefs.SetInt(addTimePowerUpZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultAddTime;
                ShowAd(addTimePowerUpZone);
            }
            else { panelError.gameObject.SetActive(true); }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Routes a click or a full view to GiftAddTime.
    /// </summary>
    void OnAdResultAddTime(AdResult result, string token)
    {
        string message = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                message += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                message += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                message += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                message += "Ad Clicked";
                GiftAddTime();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                message += "Ad Image Closed";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                GiftAddTime();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                message += "Ad Video Closed On View";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Adds one to "inctime", reports the view, refreshes the time-mode display and preloads the
    /// double-score zone.
    /// </summary>
    void GiftAddTime()
    {
        PlayerPrefs.SetInt("inctime", PlayerPrefs.GetInt("inctime", 0) + 1);
        InsertVideo();
        mainController.settxtpowerup();
        mainController.manageBtnStartTime();
        LoadAd(doubleScorePowerupZone);

    }

    /// <summary>
    /// Time-mode replace-ball purchase, counted in "dectime".
    /// </summary>
    public void BtnTaplighBuyDecTime()
    {
        StartCoroutine(IEbuyDecTime());
    }
    private IEnumerator IEbuyDecTime()
    {
        // Cap of 4; the replace-ball zone flag is shared with IEbuyDec.
        if (PlayerPrefs.GetInt("dectime", 0) < 4)
        {
            if (PlayerPrefs.GetInt(replaceBallPowerupZone) == 0) { panelWait.gameObject.SetActive(true); LoadAd(replaceBallPowerupZone); yield return new WaitForSeconds(8); panelWait.SetActive(false); }
            if (PlayerPrefs.GetInt(replaceBallPowerupZone) == 1)
            {
                PlayerPrefs.SetInt(replaceBallPowerupZone, 0);
                TaplighInterface.Instance.OnAdListener = OnAdResultDecBallTime;
                ShowAd(replaceBallPowerupZone);
            }
            else { panelError.gameObject.SetActive(true); }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Routes a click or a full view to GiftDecBallTime.
    /// </summary>
    void OnAdResultDecBallTime(AdResult result, string token)
    {
        string message = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                message += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                message += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                message += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                message += "Ad Clicked";
                GiftDecBallTime();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                message += "Ad Image Closed";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                GiftDecBallTime();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                message += "Ad Video Closed On View";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Adds one to "dectime", refreshes the time-mode display and preloads the add-time zone.
    /// </summary>
    void GiftDecBallTime()
    {
        InsertVideo();
        PlayerPrefs.SetInt("dectime", PlayerPrefs.GetInt("dectime", 0) + 1);
        mainController.settxtpowerup();
        mainController.manageBtnStartTime();
        LoadAd(addTimePowerUpZone);

    }
    #endregion
    #region PLUS_COIN
    /// <summary>
    /// Adds coinPlus to the saved "coin" total at once, then animates the label from the old total
    /// up to the new one. For example, with 100 coins and coinPlus 20, the pref becomes 120
    /// immediately and the label counts 101 to 120, one step per wait of 0.01 seconds.
    /// </summary>
    private IEnumerator IEPlusCoin(int coinPlus)
    {
        displayScore = PlayerPrefs.GetInt("coin");
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + coinPlus);
        // The parameter is reused to hold the new total, which is the animation's target.
        coinPlus = PlayerPrefs.GetInt("coin");
        // WaitForSeconds resumes on a later frame, so each step takes at least one frame and large
        // rewards count up more slowly than 0.01 seconds per coin.
        while (displayScore < coinPlus)
        {
            displayScore++;
            Coin.text = displayScore.ToString();
            yield return new WaitForSeconds(0.01f);
        }
        // The label is finally set from the saved pref, so it shows the stored total even if
        // several animations have overlapped.
        displayScore = 0;
        Coin.text = PlayerPrefs.GetInt("coin", 0).ToString();
    }
    #endregion
    #region ======INSERT ADS======
    /// <summary>
    /// Posts the player's "userid" (0 if none is stored) to the server as a form field to record
    /// one watched video; the result only goes to the log.
    /// </summary>
    IEnumerator IEinsertVideo()
    {
        //*******WWWForm in order to insert information
        WWWForm _WWWFORM = new WWWForm();
        _WWWFORM.AddField("userid", PlayerPrefs.GetInt("userid", 0));
        //send request.....
        WWW _www = new WWW("http://203.0.113.10/games/hoopgame/StoreVideo/Video.php", _WWWFORM);
        // Yielding the WWW object pauses the coroutine until the request finishes.
        yield return _www;
        // A null error means the request succeeded.
        if (_www.error == null)
        {
            Debug.Log("<<<InsertVideo>>>>" );
        }
        else
        {
            Debug.Log(_www.error);
        }
    }
    /// <summary>
    /// Called by every Gift method so that each granted reward is reported once per call.
    /// </summary>
    public void InsertVideo()
    {
        StartCoroutine(IEinsertVideo());
    }
    #endregion
    #region=============TAPMARK FUNCTION========
    /// <summary>
    /// Requests an ad for a zone. The load and error listeners are assigned again on each call, so
    /// the result reaches OnAdReady or OnLoadError, which write the zone's ready flag.
    /// </summary>
    public void LoadAd(string unitCode)
    {
        Debug.Log("LoadAD" + unitCode);
        TaplighInterface.Instance.OnLoadReadyListener = OnAdReady;
        TaplighInterface.Instance.OnLoadErrorListener = OnLoadError;
        TaplighInterface.Instance.LoadAd(unitCode);
    }
    /// <summary>
    /// Shows without checking the ready flag; the feature coroutines check and consume the flag
    /// before calling this.
    /// </summary>
    public void ShowAd(string unitCode)
    {
        Debug.Log("showAD" + unitCode);
        TaplighInterface.Instance.ShowAd(unitCode);
    }
    public void SetTestMode(bool IsTest)
    {
        TaplighInterface.Instance.SetTestEnable(IsTest);
    }
    /// <summary>
    /// The unit string reported by the SDK is used as the PlayerPrefs key, so it has to match the
    /// zone string passed to LoadAd for the feature coroutines to see the flag.
    /// </summary>
    void OnAdReady(string unit, string token)
    {
        PlayerPrefs.SetInt(unit, 1);
        Debug.Log("LOAD SUCCESSFULL. THE TOKEN IS : " + token);
        Debug.Log("LOAD SUCCESSFULL. THE UNIT IS : " + unit);
    }
    /// <summary>
    /// Marks the zone as not ready and logs the reason; for a no-ad-ready or unit-not-ready status
    /// it requests the same unit again at once, so those statuses keep a load going until another
    /// outcome arrives.
    /// </summary>
    void OnLoadError(string unit, LoadErrorStatus error)
    {
        PlayerPrefs.SetInt(unit, 0);

        string message = "On Load Error : ";
        switch (error)
        {
            case LoadErrorStatus.NO_INTERNET_ACCSSES:
                message += "No Internet Access";
                break;
            case LoadErrorStatus.BAD_TOKEN_USED:
                message += "Bad Token Used";
                break;
            case LoadErrorStatus.AD_UNIT_DISABLED:
                message += "Ad Unit Disabled";
                break;
            case LoadErrorStatus.AD_UNIT_NOT_FOUND:
                message += "Ad Unit Not Found";
                break;
            case LoadErrorStatus.INTERNAL_ERROR:
                message += "Internal Error";
                break;
            case LoadErrorStatus.NO_AD_READY:
                LoadAd(unit);
                message += "No Ad Ready";
                break;
            case LoadErrorStatus.AD_UNIT_NOT_READY:
                LoadAd(unit);
                message += "Ad Unit Not Ready";
                break;
        }
        Debug.Log(message);
    }
    /// <summary>
    /// Splits a string at its first ';' into two parts: the text before it and the text after the
    /// whole run of ';' characters. For "0;;;", f starts at 1, giving "0". The loop moves f past
    /// the three semicolons to 4, and Substring(4) gives an empty string. With no ';' at all,
    /// IndexOf returns -1 and Substring(0, -1) throws ArgumentOutOfRangeException.
    /// </summary>
    List<string> GetResultArguments(string result)
    {
        List<string> results = new List<string>();
        int f = result.IndexOf(';');
        results.Add(result.Substring(0, f));
        Debug.Log("First Message : " + results[0]);
        // The loop starts on the first ';' and stops at the first other character or at the end of
        // the string.
        for (; f < result.Length; f++)
        {
            if (result[f] != ';')
                break;
        }
        results.Add(result.Substring(f));
        Debug.Log("First Message : " + results[1]);

        return results;
    }
    void OnVerifyListener(TokenResult tokenResult)
    {
        switch (tokenResult)
        {
            case TokenResult.INTERNAL_ERROR:
                break;
            case TokenResult.NOT_USED:
                break;
            case TokenResult.SUCCESS:
                break;
            case TokenResult.TOKEN_EXPIRED:
                break;
            case TokenResult.TOKEN_NOT_FOUND:
                break;
        }
    }
    #endregion
}
