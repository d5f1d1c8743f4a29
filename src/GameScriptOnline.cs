/*
 * Runs one online match scene: it charges the entry cost, offers a timed power-up shop, then
 * starts the round, and handles the end of the match and the return to the menu. Start charges the
 * entry cost and starts the shop countdown and the entry fade. When the countdown reaches zero,
 * the shop panel is replaced by the start panels, and two delayed coroutines ask the match script
 * for its message and start the chronometer and first ball. Coins, bought power-ups and scene
 * flags live in PlayerPrefs keys that other scripts also read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameScriptOnline : MonoBehaviour
{
    public Animator animMove, animDouble;
    public GameObject panelFinish, panelEnterSence, panelGoSence, panelAnimStart, panelCounter, panelPowerUp;
    public ScoreScriptOnline scoreScriptOnline;
    public ShowScoreOnline showScoreOnline;
    public int round;
    public bool isEnd, isEndTime;

    public AudioClip audionClipEndSound;
    public AudioSource audioSourcePanelFinish, audioSourceMusicCore;

    public Slider sliderPanelPowerup;
    public Button btnMove, btnDouble, btnMoveBuy, btnDoubleBuy;
    public Text txtCoin;
    public Image imgFillSlider;



    public GameObject panelExit, rayDouble, rayMove, txtNoCoin;



    /// <summary>
    /// Time.timeScale carries over between scenes in Unity, so resetting it here undoes a pause
    /// left by an earlier scene.
    /// </summary>
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Time.timeScale = 1;
    }

    void Start()
    {
        // Deducts the entry cost stored in "modelcoin" from the coin balance, e.g. 1000 coins and
        // a cost of 200 leave 800.
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) - PlayerPrefs.GetInt("modelcoin", 0));
        txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();

        StartCoroutine(IEsliderPowerUp());
        StartCoroutine(enterToGamePlay());
        showScoreOnline.stopChornometr();
        //newball
        PlayerPrefs.SetInt("balls", 1);
        PlayerPrefs.Save();

        // Each match begins at round 1.
        round = 1;
    }

    IEnumerator IEwait()
    {
        // After two seconds, starts the match script's message request coroutine.
        yield return new WaitForSeconds(2);
        StartCoroutine(scoreScriptOnline.matchScript.IEsendGetMessage());
    }

    void Update()
    {
        // isEndTime is a one-shot signal: it is handled on a single frame and then cleared. The
        // ball is destroyed and the finish panel shown only if the player's ball still exists.
        if (isEndTime)
        {
            showScoreOnline.stopChornometr();

            if (scoreScriptOnline.myBall != null)
            {
                Destroy(GameObject.Find("Shadow(Clone)"));
                Destroy(scoreScriptOnline.myBall);
                panelFinish.gameObject.SetActive(true);
                scoreScriptOnline.raysMe.gameObject.SetActive(false);
                scoreScriptOnline.raysPlayer.gameObject.SetActive(true);
            }

            isEndTime = false;
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            panelExit.gameObject.SetActive(true);
        }
    }

    public void openPanel(GameObject panel)
    {
        panel.gameObject.SetActive(true);
    }

    public void closePanelAnimExit(Animator anim)
    {
        StartCoroutine(IEclosePanelAnimExit(anim));
    }
    IEnumerator IEclosePanelAnimExit(Animator anim)
    {
        anim.Play("PanelanimInverse");
        yield return new WaitForSeconds(0);
    }

    public void closePanelAnim(Animator anim)
    {
        StartCoroutine(IEclosePanelAnim(anim));
    }
    IEnumerator IEclosePanelAnim(Animator anim)
    {
        anim.Play("PanelFinishInverse");
        yield return new WaitForSeconds(0);
    }

    public void closePanel(GameObject panel)
    {
        StartCoroutine(IEclosePanel(panel));
    }
    /// <summary>
    /// Deactivates the panel one second after the call.
    /// </summary>
    IEnumerator IEclosePanel(GameObject panel)
    {
        yield return new WaitForSeconds(1);
        panel.gameObject.SetActive(false);
    }

    IEnumerator IEwaitStartChorno()
    {
        // The two waits add up to 4.5 seconds before the chronometer starts and the first ball is
        // spawned.
        yield return new WaitForSeconds(2);
        yield return new WaitForSeconds(2.5f);
        showScoreOnline.startChornometr();
        scoreScriptOnline.newBall();
    }


    public void Restart()
    {
        Time.timeScale = 1;
        panelFinish.gameObject.SetActive(false);
        // Sets a PlayerPrefs flag that tells the main menu to reload the online game, then leaves
        // for the MainMenu scene.
        PlayerPrefs.SetInt("restartOnlone", 1);//reload scene
        PlayerPrefs.Save();

        goToMainFunc("MainMenu");
    }



    IEnumerator enterToGamePlay()
    {
        yield return new WaitForSeconds(1);
        panelEnterSence.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows the transition panel, waits half a second, then loads the scene asynchronously with
    /// activation held back. While activation is off, Unity stops progress at 0.9, so the loop
    /// turns activation on at that point and the scene can finish loading.
    /// </summary>
    IEnumerator goToMain(string scene)
    {
        panelGoSence.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        yield return null;
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;
        while (!ao.isDone)
        {
            // [0, 0.9] > [0, 1]
            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    public void goToMainFunc(string scene)
    {
        Time.timeScale = 1;
        StartCoroutine(goToMain(scene));
    }

    public void thePauseMenu()
    {
        // The finish panel and end sound appear only once the match has ended.
        if (isEnd)
        {
            audioSourcePanelFinish.clip = audionClipEndSound;
            audioSourcePanelFinish.Play();
            panelFinish.gameObject.SetActive(true);
        }
    }



    public void openRanking()
    {
        PlayerPrefs.SetInt("openRankingOnline", 1);
    }

    public void btnReload()
    {
        PlayerPrefs.SetInt("restartOnlone", 1);
    }


    public void useMove()
    {
        // Works only when a move power-up has been bought ("moveonline" is 1) and the ball has not
        // been shot yet. The flag is cleared afterwards, so each purchase gives one use.
        if (PlayerPrefs.GetInt("moveonline", 0) == 1 && !GameObject.Find("BallOnline(Clone)").GetComponent<BallShotOnline>().isShoot)
        {
            animMove.Play("PowerUpanim");
            rayMove.gameObject.SetActive(true);

            float ballX = GameObject.Find("BallOnline(Clone)").GetComponent<Transform>().position.x;
            // Shifts the ball 2 units left and clamps it at -4.43; for example, x = -3 would
            // become -5 and is clamped to -4.43.
            ballX -= 2;
            if (ballX <= -4.43f)
            {
                ballX = -4.43f;
            }
            GameObject.Find("BallOnline(Clone)").GetComponent<Transform>().position = new Vector2(ballX, GameObject.Find("BallOnline(Clone)").GetComponent<Transform>().position.y);



            PlayerPrefs.SetInt("moveonline", 0);
            PlayerPrefs.Save();
        }
    }

    public void useDouble()
    {
        if (PlayerPrefs.GetInt("doubleonline", 0) == 1 && !GameObject.Find("BallOnline(Clone)").GetComponent<BallShotOnline>().isShoot)
        {
            animDouble.Play("PowerUpanim");
            rayDouble.gameObject.SetActive(true);
            PlayerPrefs.SetInt("doubleonline", 0);
            // Using the power-up clears the bought flag and sets "usedoubleonline", which other
            // code reads to apply the double.
            PlayerPrefs.SetInt("usedoubleonline", 1);
            PlayerPrefs.Save();
        }
    }

    public void buyMove()
    {
        // The price comes from "coinmoveonline" with a default of 250. For example, 300 coins
        // leave 50, the power-up is marked as bought, and the buy button is swapped for the use
        // button. With too few coins, a warning appears for one second.
        if (PlayerPrefs.GetInt("coin", 0) - PlayerPrefs.GetInt("coinmoveonline", 250) >= 0)
        {
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) - PlayerPrefs.GetInt("coinmoveonline", 250));
            txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
            PlayerPrefs.SetInt("moveonline", 1);
            btnMoveBuy.interactable = false;
            btnMove.interactable = true;
        }
        else
        {
            StartCoroutine(IEnoCoin());
        }
    }
    public void buyDouble()
    {
        // Same as buyMove, but the price comes from "coindoubleonline" with a default of 300.
        if (PlayerPrefs.GetInt("coin", 0) - PlayerPrefs.GetInt("coindoubleonline", 300) >= 0)
        {
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) - PlayerPrefs.GetInt("coindoubleonline", 300));
            txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
            PlayerPrefs.SetInt("doubleonline", 1);
            btnDoubleBuy.interactable = false;
            btnDouble.interactable = true;
        }
        else
        {
            StartCoroutine(IEnoCoin());
        }
    }

    IEnumerator IEnoCoin()
    {
        txtNoCoin.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        txtNoCoin.gameObject.SetActive(false);
    }

    IEnumerator IEsliderPowerUp()
    {
        // Counts down from 500 in steps of at least 0.01 s, so about five seconds or more. The
        // fill colour goes from green (500/500 = 1) through a mix at 250 to red at 0.
        float timeSlider = 500;
        float temp = 0;
        while (timeSlider >= 0)
        {
            sliderPanelPowerup.value = timeSlider;
            temp = timeSlider / 500;
            imgFillSlider.color = Color.Lerp(Color.red, Color.green, temp);
            yield return new WaitForSeconds(0.01f);
            timeSlider--;
        }

        // The last loop pass writes 0 to the slider, so this branch runs when the countdown
        // finishes. It closes the shop and starts the match sequence.
        if (sliderPanelPowerup.value == 0)
        {
            panelPowerUp.gameObject.SetActive(false);
            panelCounter.gameObject.SetActive(true);
            panelAnimStart.gameObject.SetActive(true);
            StartCoroutine(IEwait());
            StartCoroutine(IEwaitStartChorno());
        }
    }

}
