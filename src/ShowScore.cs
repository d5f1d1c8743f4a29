/*
 * Drives the in-game HUD. Awake fills the time slider, picks the background and city-name sprites
 * for the round, and shows either the timer panel or the ball counter depending on
 * gameScript.Timeing. The chorno coroutine counts deltaTime down by one per step, pausing 0.01
 * seconds between steps. As it runs it recolours the slider, plays a warning animation and sound
 * near the end, and at zero raises end flags on gameScript and scoreScript. timerIE counts
 * timeTimer upward instead, and Set and setBall refresh score and ball values from outside.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class ShowScore : MonoBehaviour
{

    public int balls, round, goal, score, timerecord, record, coin;
    public Text chornometer, roundtxt, txtnumball, txtscore;
    public float deltaTime, timeTimer, cooldown, mytime;
    public GameObject ballcount, timercount;
    public Image fillslider, backGroundImg, imgNameCity;
    public Sprite[] imgNameCityArray;
    public ScoreScript scoreScript;
    public GameScript gameScript;
    public Slider slidertime;
    public Animator timeranim;
    public Image[] imggoal = new Image[10];
    public Sprite[] imgbackarray = new Sprite[10];
    public AudioClip stopWatch;
    public AudioSource audioSourcestopWatch;
    private float temp; 

    void Awake()
    {
        timeTimer = 0;
        // Uses the same formula as calcuteTime, so the slider starts full; for example, mytime 33
        // gives 2000 ticks.
        deltaTime = mytime * 2000 / 33;

        slidertime.value = deltaTime;
        // Round 1 or less uses index 0, otherwise index round - 1, so round 3 shows the third
        // sprite. Start sets round to 1 only after Awake, so this reads the inspector value.
        if (round <=1)
        {
            backGroundImg.sprite = imgbackarray[0];
            imgNameCity.sprite = imgNameCityArray[0];
        }
        else
        {
            backGroundImg.sprite = imgbackarray[round - 1];
            imgNameCity.sprite = imgNameCityArray[round - 1];
        }

        if (gameScript.Timeing)
        {
            timercount.SetActive(true);

        }
        else
        {
            ballcount.SetActive(true);
            txtnumball.text = PlayerPrefs.GetInt("balls", 0).ToString(); // how many balls left
        }

        txtscore.text = score.ToString();

    }


  void Update()
    {
        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }
        if (scoreScript.shoot > 0)
        {
            // Runs every frame, so the icon for the latest shot stays on; shoot 1 lights
            // imggoal[0].
            imggoal[scoreScript.shoot - 1].gameObject.SetActive(true);
        }
    }

    public float calcuteTime(float mytime)
    {
           
        float calcute = mytime * 2000 / 33;
        return calcute;
    }

    IEnumerator chorno()
    {

        /******* chorno *********/
        while (deltaTime > 0)
        {
            // slider show
            slidertime.value = deltaTime;
            // Fraction of time left, 1 at the start (green) falling to 0 (red).
            temp = deltaTime / (mytime * 2000 / 33);
            fillslider.color = Color.Lerp(Color.red, Color.green, temp);
            // chornometer
            // Shown as seconds and hundredths: m counts steps of 60 ticks (about a second), s the
            // hundredths of the step under way.
            int m = (int)(deltaTime / 60);
            int s = (int)(deltaTime % 60 * 100 / 60);

            // Below the tick count for 10 time units (about 606 ticks), the warning animation and
            // sound start.
            if (deltaTime < calcuteTime(10) )
            {

                timeranim.Play("Timeranim"); 
                // The check keeps the clip from restarting on every step.
                if (!audioSourcestopWatch.isPlaying)
                {
                audioSourcestopWatch.clip = stopWatch;
                audioSourcestopWatch.Play();
                }
        }
            else
            {
                timeranim.Play("IdleTimeranim");
                if (audioSourcestopWatch.isPlaying)
                {
                    audioSourcestopWatch.clip = stopWatch;
                    audioSourcestopWatch.Stop();
                }
        }
            // For example, deltaTime 150 gives m = 2 and s = 30 * 100 / 60 = 50, shown as "02:50".
            chornometer.text = string.Empty + m.ToString("D2") + ":" + s.ToString("D2"); 

            yield return new WaitForSeconds(0.01f);
            // A display of 00:01 (for example, deltaTime 1 gives s = 1) is replaced with "0:00"
            // before the last decrement.
            if(m==0 && s == 1)
            {
                chornometer.text = "0:00";
            }
            deltaTime--;
                 
            
        }
        
        /******* chorno *********/
        yield return new WaitForSeconds(0.2f);
        // The flags are raised only if deltaTime is still non-positive after the short pause;
        // stopChorno ends the coroutine before this point.
        if (deltaTime <= 0)
        {
            gameScript.endtime = true;
            gameScript.endtime1 = true;
            scoreScript.isFinishTime = true;
            if (audioSourcestopWatch.isPlaying)
            {
                audioSourcestopWatch.clip = stopWatch;
                audioSourcestopWatch.Stop();
            }
        }
    }

    IEnumerator timerIE()
    {
        // Counts up from 0 until stopTimer is called or timeTimer is set to -1 or lower.
        while (timeTimer > -1)
        {
            yield return new WaitForSeconds(0.01f);
            timeTimer++;
        }
    }

    public void startTimer()
    {
        // Started by name so that the string overload of StopCoroutine can stop it.
        StartCoroutine("timerIE");
    }

    public void stopTimer()
    {
        StopCoroutine("timerIE");
    }

    public void startchorno()
    {
        StartCoroutine("chorno");
    }

    public void stopChorno()
    {
        StopCoroutine("chorno");

    }
   /// <summary>
   /// Runs after Awake, so the ball count Awake showed was read before this stores 10; setBall
   /// refreshes it.
   /// </summary>
   void Start()
    {


        if (gameScript.Timeing)
        {
            startTimer();
            timerecord = 0;
        }
        else
        {
            PlayerPrefs.SetInt("balls", 10);
            record = 0;
        }

        goal = score = 0;

        coin = PlayerPrefs.GetInt("coin", 0);
        round = 1;
      
    }
    public void Set(int balls, int goal, int round, int score, int timerecord, int record, int coin)
    {

        this.goal = goal;
        this.round = round;
        this.score = score;
        // Only the score text is redrawn here.
        txtscore.text = this.score.ToString();
        this.record = record;
        this.timerecord = timerecord;
        this.coin = coin;
       
    }

    public void setBall()
    {
        // Three or fewer balls left turns the count red.
        if (PlayerPrefs.GetInt("balls", 0) <= 3)
        {
            txtnumball.color = Color.red;
        }
        else
        {
            txtnumball.color = Color.black;
        }
        txtnumball.text = PlayerPrefs.GetInt("balls", 0).ToString(); // how many balls left

    }
    
}
