/*
 * Runs the online match screen: a random background with its matching city name, the player's
 * score text, and a countdown. The countdown value is kept in PlayerPrefs under "deltatimeonline";
 * Awake resets it to 6000, and a coroutine lowers it. startChornometr starts that coroutine by
 * name and stopChornometr stops it. When the value runs out, the coroutine sets end-of-time flags
 * on gameScriptOnline and scoreScriptOnline.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowScoreOnline : MonoBehaviour
{
    public int round = 0, goal = 0, score = 0, timerecord = 0, record = 0, coin;

    public float deltaTime, cooldown = 0;
    public Text txtChornometer;
    public Text  txtScoreMe;
    public Image imgBackGround, imgNameCity;
    public Sprite[] imgBackArray;
    public Sprite[] imgNameCityArray;
    public ScoreScriptOnline scoreScriptOnline;
    public GameScriptOnline gameScriptOnline;
    public Animator animChornometer;
    public AudioClip audioClipStopWatch;
    public AudioSource audioSourceStopWatch;
    void Awake()
    {
        // Resets the countdown each time the screen loads, before the coroutine reads it.
        PlayerPrefs.SetFloat("deltatimeonline", 6000);
        try
        {
            // Range's upper bound is exclusive for ints, so the index is 0 to 10 and both sprite
            // arrays need at least 11 entries. One index for both keeps background and name
            // matched.
            int numImg = UnityEngine.Random.Range(0, 11);
            imgBackGround.sprite = imgBackArray[numImg];
            imgNameCity.sprite = imgNameCityArray[numImg];

            txtScoreMe.text = score.ToString();
        }
        catch
        {
            throw;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }
    }

    private IEnumerator IEchornometr()
    {
        while (PlayerPrefs.GetFloat("deltatimeonline", 6000) > 0)
        {
            // Both parts are truncated: 1234.5 gives m 12 and s 34, shown as "12:34".
            int m = (int)(PlayerPrefs.GetFloat("deltatimeonline", 6000) / 100);
            int s = (int)(PlayerPrefs.GetFloat("deltatimeonline", 6000) % 100);
            // Below 1000 the warning animation plays; the sound starts only if it is not already
            // playing, so it is not restarted every tick.
            if (PlayerPrefs.GetFloat("deltatimeonline", 6000) < 1000)
            {
                animChornometer.Play("Timeranim");
                if (!audioSourceStopWatch.isPlaying)
                {
                    audioSourceStopWatch.clip = audioClipStopWatch;
                    audioSourceStopWatch.Play();
                }
            }
            else
            {
                animChornometer.Play("IdleTimeranim");
                if (audioSourceStopWatch.isPlaying)
                {
                    audioSourceStopWatch.clip = audioClipStopWatch;
                    audioSourceStopWatch.Stop();
                }
            }
            txtChornometer.text = string.Empty + m.ToString("D2") + ":" + s.ToString("D2");
            yield return new WaitForSeconds(0.01f);
            // When the shown value was "00:01", the text is replaced after the wait.
            if (m == 0 && s == 1)
            {
                txtChornometer.text = "0:00";
            }
            // Each tick lowers the value by 1.67 after waiting at least 0.01 seconds, so how long
            // the countdown lasts depends on frame timing.
            PlayerPrefs.SetFloat("deltatimeonline", PlayerPrefs.GetFloat("deltatimeonline", 6000) - 1.67f);
        }
        // Stopping the coroutine during this pause leaves both end flags unset.
        yield return new WaitForSeconds(0.2f);
        if (PlayerPrefs.GetFloat("deltatimeonline", 6000) <= 0)
        {
            gameScriptOnline.isEndTime = true;
            scoreScriptOnline.isFinishTime = true;
            if (audioSourceStopWatch.isPlaying)
            {
                audioSourceStopWatch.clip = audioClipStopWatch;
                audioSourceStopWatch.Stop();
            }
        }
    }

    public void startChornometr()
    {
        // Started by name so that StopCoroutine with the same string can stop it.
        StartCoroutine("IEchornometr");
    }

    public void stopChornometr()
    {
        StopCoroutine("IEchornometr");
    }

    // Start is called before the first frame update
    void Start()
    {
        // Zeroes goal and score after Awake has already shown score; the text is not refreshed
        // here.
        goal = score = 0;
        round = 1;
    }

    public void Set(int goal, int score)
    {
        this.goal = goal;
        this.score = score;
        txtScoreMe.text = this.score.ToString();
    }

}
