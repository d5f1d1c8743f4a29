/*
 * Runs the challenge countdown as a coroutine in ticks of about 1/60 s, using the same
 * seconds-to-ticks formula as calcuteTime. The coroutine drives the slider, its colour, the text
 * and the warning animation and sound in the last 10 s. The other scripts pause it with
 * stopChorno, change deltaTime, and restart it with startChorno. When the count ends, it raises
 * ChallengeGameScript.endtime and ChallengeScoreScript.isFinishTime, then keeps removing any ball
 * still in play.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ChallengeShowScript : MonoBehaviour
{

    private int goal;
    private int score;
    private float cooldown;
	
    public float mytime;
    public Text chornometer;
    public Image fillslider;
    public float deltaTime;
    public ChallengeScoreScript scoreScriptChallenge;
    public ChallengeGameScript gameScriptChallenge;
    public Slider slidertime;
    public Animator timeranim;


    public AudioClip stopWatch;
    public AudioSource audioSourcestopWatch;

    private float temp;


    void Awake()
    {
        // The full round length in ticks; for example, mytime 30 gives about 1818.2.
        deltaTime = (mytime * 2000) / 33;
		
        slidertime.value = deltaTime;
    }

    void Update()
    {
        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }
    }
    public float calcuteTime(float mytime)
    {
        float result = (mytime * 2000) / 33;
        return result;
    }

    IEnumerator chorno()
    {
        while (deltaTime > 0)
        {
            slidertime.value = deltaTime;
            // Time bonuses can push this fraction above 1; Color.Lerp clamps it, so the fill just
            // stays green.
            temp = deltaTime / ((mytime * 2000) / 33f);
            fillslider.color = Color.Lerp(Color.red, Color.green, temp);
            // Shown as seconds and hundredths: m counts steps of 60 ticks (about a second), s the
            // hundredths of the step under way.
            int m = (int)deltaTime / 60;
            // Example: deltaTime 125.4 gives m = 2 and s = 5 × 100 / 60 = 8, shown as "02:08".
            int s = (int)deltaTime % 60 * 100 / 60;
            // Under about 606 ticks (10 s), the warning plays; the sound starts only when it is
            // not already playing, so it is not restarted on every tick.
            if (deltaTime < calcuteTime(10))
            {
                timeranim.Play("Timeranim");
                if (audioSourcestopWatch.isPlaying == false)
                {
                    audioSourcestopWatch.clip = stopWatch;
                    audioSourcestopWatch.Play();
                }
            }
            else
            {
                // This also stops the warning when a bonus lifts the clock back above 10 s.
                timeranim.Play("IdleTimeranim");
                if (audioSourcestopWatch.isPlaying == true)
                {
                    audioSourcestopWatch.clip = stopWatch;
                    audioSourcestopWatch.Stop();
                }
                
            }
			
            chornometer.text = "" + m.ToString("D2") + ":" + s.ToString("D2");
            yield return new WaitForSeconds(0.01f);
            if (m == 0 && s == 1)
            {
                chornometer.text = "0:00";
            }
            // One tick per loop, and each loop waits at least one frame, so the real length
            // depends on the frame rate.
            deltaTime--;

			
        }
        yield return new WaitForSeconds(0.2f);
        // Reached only when the loop finished; a stopChorno call ends the coroutine before this
        // point.
        if (deltaTime <= 2)
        {
            gameScriptChallenge.endtime = true;
            scoreScriptChallenge.isFinishTime = true;
            if (audioSourcestopWatch.isPlaying == true)
            {
                audioSourcestopWatch.clip = stopWatch;
                audioSourcestopWatch.Stop();
            }
        }
        // Every 2 s this removes the current ball and its BallShotChallenge shadow, for as long as
        // a ball exists and the time is still out.
        while (scoreScriptChallenge.gameObjectBalls != null && deltaTime <= 2)
        {
            Destroy(scoreScriptChallenge.gameObjectBalls.GetComponent<BallShotChallenge>().shadow);
            Destroy(scoreScriptChallenge.gameObjectBalls);
            yield return new WaitForSeconds(2);
        }
    }

    public void startChorno()
    {
        // Started by name so that stopChorno can stop it by the same name; callers stop it first,
        // since two running copies would each count the clock down.
        StartCoroutine("chorno");

    }

    public void stopChorno()
    {
        StopCoroutine("chorno");

    }

    void Start()
    {
        goal = score = 0;
    }

}
