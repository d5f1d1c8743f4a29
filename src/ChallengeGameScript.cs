/*
 * Runs a challenge round from entry to exit: it shows the entry panel, starts the score script and
 * clock, handles the end of the round, and loads the main menu scene. The mode comes from the
 * PlayerPrefs flags "Move", "Dafe" and "Object", and each one selects its own best-score key. When
 * time runs out, ChallengeScoreScript passes the score to FinishRound, which stores any new best
 * and calls thePauseMenu. On the first end of a round, thePauseMenu offers a resume that costs 500
 * coins behind a countdown; after that it shows the finish panel. Buying the resume raises the
 * "resume" counter and restarts scoring with extra time, so each round gets only one offer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic; // For List<> etc.

public class ChallengeGameScript : MonoBehaviour
{

    public Animator animNewRecord;
    public Slider sliderPanelResume;

    public GameObject panelFinishRound;
    public GameObject panelResume;
    public GameObject panelEnterSence;
    public GameObject panelGoSence;
    public GameObject panelComment;
    public GameObject panelExit;
    public GameObject panelPauseGame;
    public GameObject panelNoCoin;
    public GameObject txtResumePanel;
    public GameObject imgCoin;

    public TaplighScriptChallenge taplighScriptChallenge;
    public ChallengeScoreScript scoreScriptChallenge;
    public ChallengeShowScript showScoreChallenge;
    public RankingController rankingController;

    public Text txtScore;
    public Text txtPanelFinish;
    public Text txtAccuracy;
    public Text txtScoreMenu;
    public Text txtBestScoreMenu;
    public Text txtImgCoin;


    public Image imgFillSliderResume;
    public Image imgNewRecord;

    public AudioClip audioClipEndSound;
    public AudioSource audioSourcePanelFinish;
    public AudioSource audioSourceMusicCore;

    public GameObject panelStoreInternal;
    public GameObject panelFreeCoin;
    public GameObject[] btnStore;

    private int score;

    /// <summary>
    /// Set when a finished round beats the stored best; the finish panel uses it to start the
    /// record animation, which clears it again.
    /// </summary>
    private bool new_record;

    /// <summary>
    /// Set by ChallengeShowScript when the clock runs out, which stops new balls from spawning; a
    /// paid resume clears it.
    /// </summary>
    public bool endtime;
    private float temp;
    /// <summary>
    /// Resume countdown, stepped down by one every 0.01 s from 1000.
    /// </summary>
    private float timeSlider = 1000f;

    void Awake()
    {

        txtImgCoin.text = PlayerPrefs.GetInt("coin", 0).ToString() ;
        audioSourceMusicCore.Play();
     
        // Keeps the device screen on during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Undoes any time scale left from a paused scene, since the WaitForSeconds delays below
        // use scaled time.
        Time.timeScale = 1;
        new_record = false;


    }

    void Start()
    {
        StartCoroutine("enterToGamePlay");
        // Zero means this round has not yet used its resume offer.
        PlayerPrefs.SetInt("resume", 0);
        endtime = false;
        showScoreChallenge.stopChorno();
        txtScoreMenu.text = "0";
        // If more than one mode flag is set, the later checks overwrite the text, so Object wins
        // over Dafe and Dafe over Move.
        if (PlayerPrefs.GetInt("Move", 0) == 1)
        {
            txtBestScoreMenu.text = PlayerPrefs.GetInt("scoreMove", 0).ToString();
        }
        if (PlayerPrefs.GetInt("Dafe", 0) == 1)
        {
            txtBestScoreMenu.text = PlayerPrefs.GetInt("scoreDafe", 0).ToString();
        }
        if (PlayerPrefs.GetInt("Object", 0) == 1)
        {
            txtBestScoreMenu.text = PlayerPrefs.GetInt("scoreObject", 0).ToString();
        }

        PlayerPrefs.SetInt("balls", 1);
        score = 0;
        txtScore.text = "0";
        PlayerPrefs.Save();
    }

   


    /// <summary>
    /// Converts seconds into clock ticks at 2000/33, about 60.6 ticks per second; for example, 15 s
    /// gives about 909.1 ticks.
    /// </summary>
    public float calcuteTime(float mytime)
    {
        float result = (mytime*2000)/33;
        return result;
    }

		

    public void FinishRound(int lScore)
    {
        if (PlayerPrefs.GetInt("Move", 0) == 1)
        {

            // Strictly greater, so a score that only ties the stored best is not a new record.
            if (lScore > PlayerPrefs.GetInt("scoreMove", 0))
            {
                new_record = true;
                PlayerPrefs.SetInt("scoreMove", lScore);

            }

        }
        if (PlayerPrefs.GetInt("Dafe", 0) == 1)
        {

            if (lScore > PlayerPrefs.GetInt("scoreDafe", 0))
            {
                new_record = true;
                PlayerPrefs.SetInt("scoreDafe", lScore);

            }

        }
        if (PlayerPrefs.GetInt("Object", 0) == 1)
        {

            if (lScore > PlayerPrefs.GetInt("scoreObject", 0))
            {
                new_record = true;
                PlayerPrefs.SetInt("scoreObject", lScore);

            }

        }

        PlayerPrefs.Save();
        // Called after the save so that the record is already stored when the panel decides what
        // to show.
        thePauseMenu();

    }
    public void Restart()
    {
        Time.timeScale = 1;

        panelFinishRound.gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("Move", 0) == 1)
        {

            // Same record check as FinishRound, but it uses this class's own score field.
            if (score > PlayerPrefs.GetInt("scoreMove", 0))
            {
                new_record = true;
                PlayerPrefs.SetInt("scoreMove", score);

            }

        }
        if (PlayerPrefs.GetInt("Dafe", 0) == 1)
        {

            if (score > PlayerPrefs.GetInt("scoreDafe", 0))
            {
                new_record = true;
                PlayerPrefs.SetInt("scoreDafe", score);

            }

        }
        if (PlayerPrefs.GetInt("Object", 0) == 1)
        {

            if (score > PlayerPrefs.GetInt("scoreObject", 0))
            {
                new_record = true;
                PlayerPrefs.SetInt("scoreObject", score);

            }

        }
        PlayerPrefs.SetInt("restartChallenge", 1);
        PlayerPrefs.Save();

        // Rankings are updated only when a non-zero user id is stored.
        if (PlayerPrefs.GetInt("userid", 0) != 0)
        {
            rankingController.update_user();
        }

        goToMainFunc("MainMenu");
    }


    IEnumerator enterToGamePlay()
    {
        // The entry panel stays up for 1 s, and play starts 3.5 s later, 4.5 s after the scene
        // opened.
        yield return new WaitForSeconds(1);
        panelEnterSence.gameObject.SetActive(false);
        yield return new WaitForSeconds(3.5f);
        scoreScriptChallenge.startScoreScript();
        showScoreChallenge.startChorno();


    }

    IEnumerator goToMain(string scene)
    {
        panelGoSence.gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        // Holding activation lets the load run behind the transition panel; Unity then stops
        // progress at 0.9 until activation is allowed again, which the loop below does.
        ao.allowSceneActivation = false;
        while (!ao.isDone)
        {
            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
            }
            yield return null;

        }
        yield return new WaitForSeconds(1);

    }

    public void goToMainFunc(string scene)
    {
        // A time scale of zero would leave the coroutine's WaitForSeconds waiting forever, so it
        // is reset before the transition starts.
        Time.timeScale = 1;

        StartCoroutine(goToMain(scene));
    }



    public void minuse500coin()
    {
        panelFinishRound.gameObject.SetActive(false);

        // The purchase goes through only when the balance covers the full 500 coins.
        if (PlayerPrefs.GetInt("coin", 0) - 500 >= 0)
        {
            // Raising the counter makes the next thePauseMenu call skip the offer and show the
            // finish panel.
            PlayerPrefs.SetInt("resume", PlayerPrefs.GetInt("resume", 0) + 1);
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) - 500);
            PlayerPrefs.Save();
            txtImgCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
            panelResume.gameObject.SetActive(false);
            imgCoin.gameObject.SetActive(false);
            // With this flag set, startScoreScript removes the old ball, adds 15 s to the clock
            // and clears both end-of-time flags before it spawns a new ball.
            scoreScriptChallenge.resumeGame = true;
            scoreScriptChallenge.startScoreScript();

        }
        else
        {
            panelNoCoin.gameObject.SetActive(true);

        }
    }
    public void thePauseMenu()
    {
        Debug.Log("PauseMenu>>>score<<<" + score);
        // The offer appears only while this round's resume counter is still 0.
        if (PlayerPrefs.GetInt("resume", 0) < 1)
        {
            
			txtImgCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
            panelResume.SetActive(true);
            imgCoin.gameObject.SetActive(true);
            txtResumePanel.gameObject.SetActive(true);
            waitResumeStart();

        }
        else
        {
            audioSourcePanelFinish.clip = audioClipEndSound;
            audioSourcePanelFinish.Play();
            panelFinishRound.gameObject.SetActive(true);
            if (new_record == true)
            {
                // Records are counted across rounds: the second one opens the comment panel and
                // resets the count, so the panel shows on every second record.
                PlayerPrefs.SetInt("newRecord", PlayerPrefs.GetInt("newRecord", 0) + 1);

                if (PlayerPrefs.GetInt("newRecord", 0) == 2)
                {
                    panelComment.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("newRecord", 0);
                }
                StartCoroutine("newRecordAnim");

            }

            taplighScriptChallenge.StartVideoChallenge();

        }
        txtPanelFinish.text = Fa.faConvert("پایان بازی");

    }
    IEnumerator newRecordAnim()
    {
        // The 1.5 s delay lets the finish panel appear before the record image.
        yield return new WaitForSeconds(1.5f);
        imgNewRecord.gameObject.SetActive(true);
        animNewRecord.Play("NewRecordanim");
        // Cleared so that the same record does not replay the animation.
        new_record = false;
    }


    public void waitResumeStop()
    {
        StopCoroutine("waitresume");
    }

    public void waitResumeStart()
    {
        StartCoroutine("waitresume");
    }

    IEnumerator waitresume()
    {

        panelFinishRound.gameObject.SetActive(false);
        // 1001 steps, one every 0.01 s or at least one frame each, so the offer lasts at least
        // about 10 s.
        while (timeSlider >= 0)
        {
            sliderPanelResume.value = timeSlider;
            // temp falls from 1 to 0, so the fill moves from green to red; at 500 it sits halfway.
            temp = timeSlider / (1000);
            imgFillSliderResume.color = Color.Lerp(Color.red, Color.green, temp);
            yield return new WaitForSeconds(0.01f);
            timeSlider--;
        }
        // The loop leaves the slider at 0, so the offer is hidden and the countdown is reset to
        // 1000 for any later offer.
        if (sliderPanelResume.value <= 0)
        {
            panelResume.SetActive(false);
            imgCoin.gameObject.SetActive(false);
            timeSlider = 1000f;
        }

        yield return new WaitForSeconds(1);
        // If no resume was bought, the clock is still at or below zero and the finish panel shows,
        // with the same record handling as thePauseMenu; a bought resume has added 15 s, so this
        // step is skipped.
        if (showScoreChallenge.deltaTime <= 0)
        {
            panelFinishRound.gameObject.SetActive(true);

            if (new_record == true)
            {
                PlayerPrefs.SetInt("newRecord", PlayerPrefs.GetInt("newRecord", 0) + 1);
                if (PlayerPrefs.GetInt("newRecord", 0) == 2)
                {
                    panelComment.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("newRecord", 0);
                }
                StartCoroutine("newRecordAnim");
            }

            taplighScriptChallenge.StartVideoChallenge();
        }

    }

    public void openRankingObject()
    {
		
        // Sets the open-ranking flag for each active mode before returning to the menu.
        if (PlayerPrefs.GetInt("Move", 0) == 1)
        {
            PlayerPrefs.SetInt("openRankingMove", 1);
        }
        if (PlayerPrefs.GetInt("Dafe", 0) == 1)
        {
            PlayerPrefs.SetInt("openRankingDafe", 1);
        }
        if (PlayerPrefs.GetInt("Object", 0) == 1)
        {
            PlayerPrefs.SetInt("openRankingObject", 1);
        }
        goToMainFunc("MainMenu");
    } 
    public void loadExit()
    {
        Time.timeScale = 1;

        panelExit.gameObject.SetActive(true);
        panelPauseGame.gameObject.SetActive(false);
    }

    public void closeGameObject(GameObject gb)
    {
        gb.gameObject.SetActive(false);
    }


    public void openPanel(GameObject panel)
    {
        panel.gameObject.SetActive(true);
    }
    public void closepanelanimExit(Animator anim)
    {
        StartCoroutine("closePanelAnimExitIE", anim);
    }

    IEnumerator closePanelAnimExitIE(Animator anim)
    {
        anim.Play("PanelanimInverse");
        yield return new WaitForSeconds(0);

    }

    public void closepanelanim(Animator anim)
    {
        StartCoroutine("closePanelAnimIE", anim);
    }

    IEnumerator closePanelAnimIE(Animator anim)
    {
        anim.Play("PanelFinishInverse");
        yield return new WaitForSeconds(0);

    }

    public void closepanel(GameObject panel)
    {
        StartCoroutine("closePanelIE", panel);
    }
    IEnumerator closePanelIE(GameObject panel)
    {
        // The one-second delay lets a closing animation play before the panel is switched off.
        yield return new WaitForSeconds(1);
        panel.gameObject.SetActive(false);

    }

    public void panelStoreEnable()
    {
        panelStoreInternal.gameObject.SetActive(true);
        panelFreeCoin.gameObject.SetActive(false);
        // btnStore needs at least four entries; buttons 1 and 3 are always toggled opposite to
        // each other.
        btnStore[1].gameObject.SetActive(true);
        btnStore[3].gameObject.SetActive(false);
    }

    public void panelFreeCoinEnable()
    {
        panelFreeCoin.gameObject.SetActive(true);
        panelStoreInternal.gameObject.SetActive(false);
        btnStore[1].gameObject.SetActive(false);
        btnStore[3].gameObject.SetActive(true);
    }
}
