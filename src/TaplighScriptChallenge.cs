/*
 * Drives rewarded video ads for two ad zones and grants in-game rewards when a viewer finishes or
 * clicks one. Each zone id doubles as a PlayerPrefs key: OnAdReady writes 1 when the SDK has an ad
 * loaded, and OnLoadError writes 0. The two button coroutines read that flag, request a load and
 * wait if the flag is 0, and clear it just before showing an ad. Because the SDK has one result
 * listener, each coroutine assigns its own handler right before ShowAd, so results reach the
 * handler for the zone that was shown. Rewards are handed to ChallengeScoreScript and reported to
 * a server by a form POST.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TaplighScriptChallenge : MonoBehaviour
{
    public GameObject panelWait;
    public GameObject panelError;
    public GameObject panelresume;
    public GameObject panelFinishRound;
    public ChallengeScoreScript challengeScoreScript;

    /// <summary>
    /// Initialize sends this to the SDK, so Start must run before any load or show call.
    /// </summary>
    private string sdkToken = "YOUR_TAPLIGH_SDK_TOKEN";
    /// <summary>
    /// Used both as the SDK unit code and as the PlayerPrefs key for that zone's ready flag.
    /// </summary>
    private string afterChallengeZone = "YOUR_AFTER_CHALLENGE_ZONE_ID";
    private string continueRoundZone = "YOUR_CONTINUE_ROUND_ZONE_ID";

    // Use this for initialization
    void Start()
    {
        // Initialization comes first because every later SDK call in Start depends on it.
        TaplighInterface.Instance.InitializeTapligh(this.sdkToken);
        // The returned list is discarded, so here the call only writes the parsed parts to the
        // log.
        GetResultArguments("0;;;");
        this.SetTestMode(false);
        // A ready flag saved by an earlier run of the game is stale: that run's loaded ad is gone.
        PlayerPrefs.SetInt(continueRoundZone, 0);
        this.LoadAd(afterChallengeZone);
    }

    public void StartVideoChallenge()
    {
        StartCoroutine(IEStartVideoChallenge());
    }

    IEnumerator IEStartVideoChallenge()
    {
        // Ready flag: 0 means no loaded ad, so a load is requested and given two seconds to
        // finish.
        if (PlayerPrefs.GetInt(afterChallengeZone) == 0)
        {
            this.LoadAd(afterChallengeZone);
            yield return new WaitForSeconds(2);
        }
        // Checked again after the wait; if the ad is still not ready, the coroutine ends with no
        // message to the player.
        if (PlayerPrefs.GetInt(afterChallengeZone) == 1)
        {
            // Cleared before showing because a shown ad is used up, and the next attempt must load
            // a new one.
            PlayerPrefs.SetInt(afterChallengeZone, 0);
            // Assigned here because OnAdListener is one slot shared with the continue-round flow.
            TaplighInterface.Instance.OnAdListener = OnAdResultAfterChallenge;
            this.ShowAd(afterChallengeZone);
        }


    }
    /// <summary>
    /// Only a click or a close after a full view counts as earned, and both call InsertVideo; every
    /// other result is only logged.
    /// </summary>
    private void OnAdResultAfterChallenge(AdResult result, string token)
    {
        string msg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                msg += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                msg += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                msg += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                msg += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                msg += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                msg += "Ad Clicked";
                this.InsertVideo();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                msg += "Ad Image Closed";
                break;
            // Adds no text, so the log line for this result is just the prefix.
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                this.InsertVideo();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                msg += "Ad Video Closed On View";
                break;
        }
        Debug.Log(msg);
    }
    public void BtnTaplighResumeChallenge()
    {
        StartCoroutine(IEresumeChallenge());
    }

    IEnumerator IEresumeChallenge()
    {
        //resume after challenge
        if (PlayerPrefs.GetInt(continueRoundZone) == 0)
        {
            // The wait panel covers an eight-second window for the continue-round ad to load.
            panelWait.gameObject.SetActive(true);
            this.LoadAd(continueRoundZone);
            yield return new WaitForSeconds(8);
            panelWait.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt(continueRoundZone) == 1)
        {
            PlayerPrefs.SetInt(continueRoundZone, 0);

            TaplighInterface.Instance.OnAdListener = OnAdResultContinueRound;
            this.ShowAd(continueRoundZone);
        }
        else
        {
            // Reached when the flag is still 0 after loading, so no ad is shown.
            panelError.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// Handles continue-round results; a click or a full-view close grants the continue through
    /// GiftConRound.
    /// </summary>
    private void OnAdResultContinueRound(AdResult result, string token)
    {
        string msg = "Ad Result : ";
        switch (result)
        {
            case AdResult.BAD_TOKEN_USED:
                msg += "Bad Token Used";
                break;
            case AdResult.INTERNAL_ERROR:
                msg += "Internal Error";
                break;
            case AdResult.NO_AD_READY:
                msg += "No Ad Ready";
                break;
            case AdResult.NO_INTERNET_ACSSES:
                msg += "No Internet Access";
                break;
            case AdResult.AD_VIEWED_COMPLETELY:
                msg += "Ad View Completelty";
                break;
            case AdResult.AD_CLICKED:
                msg += "Ad Clicked";
                this.GiftConRound();
                break;
            case AdResult.AD_IMAGE_CLOSED:
                msg += "Ad Image Closed";
                break;
            case AdResult.AD_VIDEO_CLOSED_AFTER_FULL_VIEW:
                this.GiftConRound();
                break;
            case AdResult.AD_VIDEO_CLOSED_ON_VIEW:
                msg += "Ad Video Closed On View";
                break;
        }
        Debug.Log(msg);
    }
    private void GiftConRound()
    {
        this.InsertVideo();            
            panelFinishRound.gameObject.SetActive(false);
            // Counts continues used, kept under the key "resume" and starting from 0 if that key
            // is missing.
            PlayerPrefs.SetInt("resume", PlayerPrefs.GetInt("resume", 0) + 1);
            PlayerPrefs.Save();
            panelresume.gameObject.SetActive(false);
            // Set before startScoreScript so the score script starts in resume mode.
            challengeScoreScript.resumeGame = true;
            challengeScoreScript.startScoreScript();
    }

    IEnumerator IEinsertVideo()
    {

        // The user id defaults to 0 when none is saved; the response body is ignored and only
        // errors are logged.
        WWWForm form = new WWWForm();
        form.AddField("userid", PlayerPrefs.GetInt("userid", 0));
        WWW _www = new WWW("http://203.0.113.10/clients/BasketballGame/StoreVideo/Video.php", form);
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
    public void LoadAd(string unitCode)
    {
        Debug.Log("LoadAD" + unitCode);
        // Both load listeners are reassigned on each call; they receive the unit code, so one pair
        // serves both zones.
        TaplighInterface.Instance.OnLoadReadyListener = this.OnAdReady;
        TaplighInterface.Instance.OnLoadErrorListener = this.OnLoadError;
        TaplighInterface.Instance.LoadAd(unitCode);
    }

    public void ShowAd(string unitCode)
    {
        Debug.Log("showAD" + unitCode);
        TaplighInterface.Instance.ShowAd(unitCode);
    }
    public void SetTestMode(bool IsTest)
    {
        TaplighInterface.Instance.SetTestEnable(IsTest);

    }
    private void OnAdReady(string unit, string token)
    {
        // Marks this unit as ready for the show coroutines.
        PlayerPrefs.SetInt(unit, 1);
        Debug.Log("LOAD SUCCESSFULL. THE TOKEN IS : " + token);
        Debug.Log("LOAD SUCCESSFULL. THE UNIT IS : " + unit);

    }
    private void OnLoadError(string unit, LoadErrorStatus error)
    {
        // Any load failure clears the flag, so the next show attempt reloads first.
        PlayerPrefs.SetInt(unit, 0);

        string msg = "On Load Error : ";
        switch (error)
        {
            case LoadErrorStatus.NO_INTERNET_ACCSSES:
                msg += "No Internet Access";
                break;
            case LoadErrorStatus.BAD_TOKEN_USED:
                msg += "Bad Token Used";
                break;
            case LoadErrorStatus.AD_UNIT_DISABLED:
                msg += "Ad Unit Disabled";
                break;
            case LoadErrorStatus.AD_UNIT_NOT_FOUND:
                msg += "Ad Unit Not Found";
                break;
            case LoadErrorStatus.INTERNAL_ERROR:
                msg += "Internal Error";
                break;
            // These two statuses request the same unit again right away; the other statuses wait
            // for the next LoadAd call.
            case LoadErrorStatus.NO_AD_READY:
                this.LoadAd(unit);
                msg += "No Ad Ready";
                break;
            case LoadErrorStatus.AD_UNIT_NOT_READY:
                this.LoadAd(unit);
                msg += "Ad Unit Not Ready";
                break;

        }
        Debug.Log(msg);
    }

    /// <summary>
    /// Returns the text before the first ';' and the text after the run of semicolons that follows
    /// it. Example: "a;;b" gives IndexOf 1 and "a"; the loop skips indexes 1 and 2 and stops at 3,
    /// giving "b". With "0;;;" the loop runs to the end, so the second part is empty. Input with no
    /// ';' makes IndexOf return -1, and Substring throws ArgumentOutOfRangeException.
    /// </summary>
    private List<string> GetResultArguments(string result)
    {
        List<string> messages = new List<string>();
        int index = result.IndexOf(';');
        messages.Add(result.Substring(0, index));
        Debug.Log("First Message : " + messages[0]);
        // The loop starts on the first ';' and stops on the first character that is not one.
        for (; index < result.Length; ++index)
        {
            if (result[index] != ';')
            {
                break;
            }
        }
        messages.Add(result.Substring(index));
        Debug.Log("First Message : " + messages[1]);
        return messages;

    }
    private void OnVerifyListener(TokenResult tokenResult)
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



}
