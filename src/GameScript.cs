/*
 * Runs the gameplay scene's round flow in two modes: a ball-count mode and a timed mode, chosen in
 * Awake from the saved Time key. Awake and Start load records, power-up counts and coins from
 * PlayerPrefs, and ChangeRoundStart plays the opening animations before it starts scoreScript.
 * When a round ends, FinishRound works out the round's gain and any new record and stores them
 * through Set or Settime. thePauseMenu then offers a paid resume (waitresume, minuse500coin) or
 * shows the finish panel, while finishRoundPanelOpen handles a passed round and NextRound leads
 * into ChangeRound. Most counts are written to PlayerPrefs as soon as they change, and the
 * countdown coroutines share the timeSlider field.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Timeing selects which power-up set, which record field (record or timerecord) and which ball
/// rule apply in every method below, so it must be settled in Awake before Start reads it.
/// </summary>
public class GameScript : MonoBehaviour {

	public GameObject ball;


    public Animator animStartRound;
    public Animator animNewRecord;
    public Animator animNameCity;
	public Animator animFade;
    public Animator Counter, SenceAnim;
  
	/// <summary>
	/// Each power-up animator plays the same "PowerUpanim" state; the Time set serves the timed
	/// mode.
	/// </summary>
	public Animator animFullDot, animDbl, animDec;
    public Animator animFullDotTime, animDblTime, animDecTime,animIncTime;


    public RankingController rnkcontroll;
    public MainController coreController;


	public Slider sliderPanelResume, sliderPanelDuble;
	public GameObject panelFinishRound,paneldoublecoin,panelresume,panelGotoSence,panelEnterSence,panelComment,panelExit,panelPauseGame;
	public GameObject btnRanking,btnShare;
	public GameObject panelPowerUpTime,panelPowerUp,panelLocalAd;

	public GameObject goFade;
	public Text[] txtpanelresume = new Text[2];
	public int[] dotsub = new int[15];

    public TaplighScriptCore taplighScriptCore;

    
    public ScoreScript scoreScript;
    public ShowScore showScore;
    public TextCore textCore;

    
    public  Text txtnumfull, txtnumdbl, txtnumdec, txtnumball, txtscore, txtpanel,
        txtaccuracy, txtscoremenu, txtbestscmenu,
        txtcoindouble, txtpanelcoinduble,
        txtNumFullTime,txtNumDblTime,txtNumDecTime,txtNumIncTime,txtRound;

    public  Button  btnnext,
                    btnrestart,btnReduce,btnFullDot,btnDuoble,
					btnFullTime,btnDecTime,btnDblTime,btnIncTime;


	public Image imgSucsses, imgFaild,imgFillSliderResume,imgFillSliderDouble,
	             imgNewRecord;

	/// <summary>
	/// round is 1-based: Reset sets it to 1 and NextRound raises it. After Set or Settime, points
	/// holds the gain of the last round and total holds the running score.
	/// </summary>
	public int round, points, player, record, timerecord, coin , total, point1, coinround,
              balls, max_balls, combo, fulldotnum ,decresaenum , doublesconum,
              fullTime, decTime,doubleTime,incraseTime;

	/// <summary>
	/// intShowPowerUp lists the rounds after which finishRoundPanelOpen opens a power-up shop
	/// panel.
	/// </summary>
	public int[] mpoints, intShowPowerUp;
    /// <summary>
    /// end is written only by Set and Settime and tells thePauseMenu the game is over. Update
    /// consumes endtime in timed mode, and FinishRound reads endtime1.
    /// </summary>
    public bool music, multi, new_record, end,Timeing,endtime,endtime1;
    /// <summary>
    /// Each flag blocks further use of its power-up while it is true. The ball-mode and timed
    /// variants of the same effect share one flag, for example useDblBool.
    /// </summary>
    public bool useFullDotBool, useDecBool, useDblBool,useIncBool;


	public Animator boxCoinDoubleCoin, videoBtnDoubleCoinWiggle;
	public GameObject boxDoubleCoinClose,boxDoubleCoinOpen,coins,particleCounter,
    rayOfDouble,rayOfFull,rayOfDecrese,rayOfInc,
	panelNoCoin,txtResumeTime,txtResumeRecord,img2ball,imgCoin;

    public Text txtImgCoin;
    public PowerUp powerUpCore;

    private float fAccuracy;
    public CoreHelp core;


    public AudioClip[] audioPowerUp;

	public AudioClip startSound, endSound, coinCollection;
    public AudioSource audioSourcePanelFinish, audioSourcePowerUp, audioSourceEndStart, audioSourceCollection,MusicCore;

	public AudioSource audioSource;
	public AudioClip[] audioClipCoin;


	/// <summary>
	/// Real time, from Time.realtimeSinceStartup, of the last local-ad check that passed in
	/// finishRoundPanelOpen. Starting at 0 means no ad shows in the first 300 seconds.
	/// </summary>
	private float timePassed;
	private void Awake()
	{
		txtImgCoin.text = PlayerPrefs.GetInt ("coin", 0).ToString ();
		// Sets the opening round label from a fixed string passed through Fa.faConvert.
		// ChangeRound later takes its labels from textCore.strRound.
		txtRound.text =Fa.faConvert ("دور اول");

		MusicCore.Play ();
        // StartCoroutine runs ChangeRoundStart right here up to its first yield, so its first
        // Timeing check happens before Timeing is read from PlayerPrefs below.
        if (PlayerPrefs.GetInt("inHelpScene", 0) == 0)
        {
            StartCoroutine(ChangeRoundStart());
        }

        // The screen is kept awake during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // WaitForSeconds in every coroutine here runs on scaled time, so a leftover time scale of
        // 0 would stall them all.
        Time.timeScale = 1;

		// Any nonzero Time value selects timed mode. The key is cleared at once, so the next load
		// of this scene falls back to ball mode unless Restart or RestartHelp writes it again.
		if (PlayerPrefs.GetInt ("Time", 0) != 0)
		{
			Timeing = true;
			PlayerPrefs.SetInt ("Time", 0);
			PlayerPrefs.Save ();
		}

        // Both best scores come from PlayerPrefs and are only replaced in FinishRound when a
        // round's points beat them.
        timerecord = PlayerPrefs.GetInt("totalTime", 0);
        record = PlayerPrefs.GetInt("totalRecord", 0);
        new_record = false;
    }
	//-----------------------------------------------------------
	void Start () 
	{
		// enterToGamePlay hides the entry panel after one second.
		StartCoroutine (enterToGamePlay ());
		PlayerPrefs.SetInt ("achivment7",0);
		// Clearing resume makes the single paid resume offer in thePauseMenu available again for
		// this game.
		PlayerPrefs.SetInt ("resume",0);
        coin = PlayerPrefs.GetInt("coin", 0);

        // In timed mode the four time power-up buttons are shown, and any whose saved count is 0
        // is made non-interactable. This only disables buttons; setPowerUps also re-enables them.
        if (Timeing)
        {
            showScore.stopChorno();
            showScore.stopTimer();


            txtbestscmenu.text = Fa.faConvert(timerecord.ToString());
            btnFullTime.gameObject.SetActive(true);
            btnIncTime.gameObject.SetActive(true);
            btnDblTime.gameObject.SetActive(true);
            btnDecTime.gameObject.SetActive(true);

            fullTime = PlayerPrefs.GetInt("fulldottime", 0);
            doubleTime = PlayerPrefs.GetInt("dbltime", 0);
            incraseTime = PlayerPrefs.GetInt("inctime", 0);
            decTime = PlayerPrefs.GetInt("dectime", 0);
            if (fullTime == 0)
            {
                btnFullTime.interactable = false;
            }
            if (incraseTime == 0)
            {
                btnIncTime.interactable = false;
            }
            if (doubleTime == 0)
            {
                btnDblTime.interactable = false;
            }
            if (decTime == 0)
            {
                btnDecTime.interactable = false;
            }
            txtNumFullTime.text = fullTime.ToString();
            txtNumDecTime.text = decTime.ToString();
            txtNumDblTime.text = doubleTime.ToString();
            txtNumIncTime.text = incraseTime.ToString();
        }
        else
        {
            // Ball mode shows the three ball power-ups, with the same zero-count rule.
            txtbestscmenu.text = Fa.faConvert(record.ToString());

            btnFullDot.gameObject.SetActive(true);
            btnReduce.gameObject.SetActive(true);
            btnDuoble.gameObject.SetActive(true);

            fulldotnum = PlayerPrefs.GetInt("fulldot", 0);
            decresaenum = PlayerPrefs.GetInt("decdis", 0);
            doublesconum = PlayerPrefs.GetInt("doublescore", 0);

            if (fulldotnum == 0)
            {
                btnFullDot.interactable = false;
            }
            if (decresaenum == 0)
            {
                btnReduce.interactable = false;
            }
            if (doublesconum == 0)
            {
                btnDuoble.interactable = false;
            }
            txtnumdbl.text = doublesconum.ToString();
            txtnumdec.text = decresaenum.ToString();
            txtnumfull.text = fulldotnum.ToString();
        }

        Reset();
	
		Load();

        txtnumball.text = PlayerPrefs.GetInt("balls", 0).ToString();
		txtscore.text = "0";

		PlayerPrefs.Save (); 

	}

	private void Update()
	{
		// Handles the end of the time limit once. It stops both timers, destroys the live ball and
		// the shadow of the object named Ball(Clone), and reports the ball to scoreScript, then
		// clears endtime so the block does not repeat on the next frame.
		if (Timeing && endtime)
		{
			showScore.stopChorno();
			showScore.stopTimer();
			if (scoreScript.BALLS != null)
			{
				Destroy(scoreScript.BALLS);
				Destroy(GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shadow);
				// Destroy takes effect at the end of the frame, so BALLS is still a live object
				// when it is passed to DestroyedBall.
				scoreScript.DestroyedBall(scoreScript.BALLS);
			}
			endtime = false;
		}
	}

	/// <summary>
	/// The power-up is applied only when the count is positive, useFullDotBool is false and the
	/// ball has not been shot. The ball is located by the name Ball(Clone), so the scene must hold
	/// that object or GetComponent throws on the null result.
	/// </summary>
	public void useFullDots()
	{

		if (fulldotnum > 0 && useFullDotBool == false && !GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shot)
		{
			animFullDot.Play ("PowerUpanim");
			rayOfFull.gameObject.SetActive (true);
			// Every successful power-up use, in any variant, adds one to the achivment25 counter.
			PlayerPrefs.SetInt ("achivment25", PlayerPrefs.GetInt ("achivment25", 0) + 1);
			// The effect is setting the ball's dots to 25.
			GameObject.Find ("Ball(Clone)").GetComponent<BallShot>().dots = 25;
			useFullDotBool = true;
			fulldotnum--;
			// The spent count is saved immediately, so quitting mid-round does not restore it.
			PlayerPrefs.SetInt ("fulldot", fulldotnum);
			PlayerPrefs.Save ();
			txtnumfull.text = fulldotnum.ToString();
			audioSourcePowerUp.clip =audioPowerUp [0];
			audioSourcePowerUp.Play ();

        }
     

        // This check runs even when the guard refused, so the button is disabled whenever the
        // count is 0.
        if (fulldotnum == 0)
        {
            btnFullDot.interactable = false;
        }



    }

    public void useDecrease()
	{
		if (decresaenum > 0 && useDecBool == false && !GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shot)
		{

			animDec.Play ("PowerUpanim");
			rayOfDecrese.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("achivment25", PlayerPrefs.GetInt ("achivment25", 0) + 1);
			// The arithmetic nets to x - 2. For example, x = 1.5 becomes 5.5, 3.5, then -0.5.
			float f = GameObject.Find("Ball(Clone)").GetComponent<Transform>().position.x;
			f = 4 + f;
			f -= 2;
			f -= 4;
			// The result is clamped at -4.43. For example, x = -3 gives -5, which is stored as
			// -4.43.
			if (f <= -4.43f)
				f = -4.43f;
			GameObject.Find("Ball(Clone)").GetComponent<Transform>().position = new Vector2(f , GameObject.Find("Ball(Clone)").GetComponent<Transform>().position.y);
			useDecBool = true;
			decresaenum--;
			PlayerPrefs.SetInt ("decdis", decresaenum);
			PlayerPrefs.Save ();
			txtnumdec.text = decresaenum.ToString();
			audioSourcePowerUp.clip =audioPowerUp [1];
			audioSourcePowerUp.Play ();

        }
        if (decresaenum == 0)
        {
            btnReduce.interactable = false;
        }

    }

    /// <summary>
    /// Same gate as useFullDots. Its flag useDblBool is the one useDoubleScoreTime checks too, so
    /// spending either variant blocks the other while it is set.
    /// </summary>
    public void useDoubleScore()
	{
		if (doublesconum > 0 && useDblBool == false && !GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shot)
		{
			animDbl.Play ("PowerUpanim");
			rayOfDouble.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("achivment25", PlayerPrefs.GetInt ("achivment25", 0) + 1);
			// Double score is applied by scoreScript through dscore. The new count is saved right
			// away, as the other power-ups do.
			scoreScript.dscore = true;
			useDblBool = true;
			doublesconum--;
			PlayerPrefs.SetInt ("doublescore", doublesconum);
			PlayerPrefs.Save ();
			txtnumdbl.text = doublesconum.ToString();
			audioSourcePowerUp.clip =audioPowerUp [2];
			audioSourcePowerUp.Play ();

        }
     

        if (doublesconum == 0)
        {
            btnDuoble.interactable = false;
        }

    }


    /// <summary>
    /// Timed-mode twin of useDoubleScore that spends the dbltime count. It sets the same dscore
    /// flag on scoreScript.
    /// </summary>
    public void useDoubleScoreTime()
    {
        if (doubleTime > 0 && useDblBool == false && !GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shot)
        {
            animDblTime.Play("PowerUpanim");
            rayOfDouble.gameObject.SetActive(true);
            PlayerPrefs.SetInt("achivment25", PlayerPrefs.GetInt("achivment25", 0) + 1);
            scoreScript.dscore = true;
            doubleTime--;
            PlayerPrefs.SetInt("dbltime", doubleTime);
            PlayerPrefs.Save();
            useDblBool = true;
            txtNumDblTime.text = doubleTime.ToString();
            audioSourcePowerUp.clip = audioPowerUp[2];
            audioSourcePowerUp.Play();
        }


        if (doubleTime == 0)
        {
            btnDblTime.interactable = false;
        }
    }

    /// <summary>
    /// Timed-mode twin of useDecrease: the ball moves 2 units toward negative x, clamped at -4.43,
    /// and the dectime count is spent.
    /// </summary>
    public void useDecreaseTime()
    {
        if (decTime > 0 && useDecBool == false && !GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shot)
        {

            animDecTime.Play("PowerUpanim");
            rayOfDecrese.gameObject.SetActive(true);
            PlayerPrefs.SetInt("achivment25", PlayerPrefs.GetInt("achivment25", 0) + 1);
            float f = GameObject.Find("Ball(Clone)").GetComponent<Transform>().position.x;
            f = 4 + f;
            f -= 2;
            f -= 4;
            if (f <= -4.43f)
                f = -4.43f;
            GameObject.Find("Ball(Clone)").GetComponent<Transform>().position = new Vector2(f, GameObject.Find("Ball(Clone)").GetComponent<Transform>().position.y);
            useDecBool = true;
            decTime--;
            PlayerPrefs.SetInt("dectime", decTime);
            PlayerPrefs.Save();
            txtNumDecTime.text = decTime.ToString();
            audioSourcePowerUp.clip = audioPowerUp[1];
            audioSourcePowerUp.Play();
        }

        if (decTime == 0)
        {
            btnDecTime.interactable = false;
        }
    }

    /// <summary>
    /// Timed-mode twin of useFullDots: it sets dots to 25 and spends the fulldottime count.
    /// </summary>
    public void useFullDotsTime()
    {

        if (fullTime > 0 && useFullDotBool == false && !GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shot)
        {
            animFullDotTime.Play("PowerUpanim");
            rayOfFull.gameObject.SetActive(true);
            PlayerPrefs.SetInt("achivment25", PlayerPrefs.GetInt("achivment25", 0) + 1);
            GameObject.Find("Ball(Clone)").GetComponent<BallShot>().dots = 25;
            useFullDotBool = true;
            fullTime--;
            PlayerPrefs.SetInt("fulldottime", fullTime);
            PlayerPrefs.Save();
            txtNumFullTime.text = fullTime.ToString();
            audioSourcePowerUp.clip = audioPowerUp[0];
            audioSourcePowerUp.Play();

        }


        if (fullTime == 0)
        {
            btnFullTime.interactable = false;
        }
	}

    /// <summary>
    /// Scales a number of seconds by 2000/33 into the units used for showScore.deltaTime. For
    /// example, 15 gives about 909.09 and 40 gives about 2424.24.
    /// </summary>
    public float calcuteTime(float mytime)
    {
        float FinTime = mytime * 2000 / 33f;
        return FinTime;
    }

    /// <summary>
    /// Unlike the other power-ups, this one does not check whether the ball was shot, so it works
    /// mid-flight.
    /// </summary>
    public void useIncTime()
    {
        if (incraseTime > 0 && useIncBool == false)
        {
            PlayerPrefs.SetInt("achivment25", PlayerPrefs.GetInt("achivment25", 0) + 1);
            PlayerPrefs.Save();
            animIncTime.Play("PowerUpanim");
            rayOfInc.gameObject.SetActive(true);
            // The chrono is stopped before deltaTime changes and started again after, so the new
            // value is picked up.
            showScore.stopChorno();
            // Adds the equivalent of 15 seconds but caps the result at the equivalent of 40. For
            // example, deltaTime 1800 + 909.09 = 2709.09 exceeds 2424.24, so deltaTime becomes
            // 2424.24.
            if (showScore.deltaTime + calcuteTime(15f) < calcuteTime(40f))
            {
                showScore.deltaTime = showScore.deltaTime + calcuteTime(15f);
            }
            else
            {
                showScore.deltaTime = calcuteTime(40f);
            }
            showScore.startchorno();
            useIncBool = true;
            incraseTime--;
            PlayerPrefs.SetInt("inctime", incraseTime);
            PlayerPrefs.Save();
            txtNumIncTime.text = incraseTime.ToString();
            audioSourcePowerUp.clip = audioPowerUp[3];
            audioSourcePowerUp.Play();
        }

        if (incraseTime == 0)
        {
            btnIncTime.interactable = false;
        }
    }


    /// <summary>
    /// Called with the cumulative points, combo and balls at the end of a round. It updates the
    /// best score for the current mode, records the round's result through Set or Settime, and then
    /// builds the menu through thePauseMenu.
    /// </summary>
    public void FinishRound(int lpoints, int lcombo, int lballs)
	{
		// point1 ends up as old total minus new points, and its negation is passed on. For
		// example, total 120 and lpoints 150 give point1 = -30, so Set stores points 30 and total
		// 150.
		point1 = total;
		points = lpoints;
		point1 -= points;
		combo = lcombo;
		balls = lballs;
        
        if (Timeing)
        {
  
            
            // The comparison uses the cumulative points. On a new record, idBall takes the current
            // numBall value (default 1) and the ranking is updated through Save.
            if (points > timerecord)
            {
                new_record = true;
                timerecord = points;
                PlayerPrefs.SetInt("idBall",PlayerPrefs.GetInt("numBall",1));
                Save();
            }


            // The game counts as ended only when endtime1 is set. Otherwise both timers are
            // stopped and end is false, so thePauseMenu shows no resume or finish handling.
            if (endtime1)
            {
                Settime(-point1, points, timerecord, true);

            }
            else
            {
                showScore.stopChorno();
                showScore.stopTimer();
                Settime(-point1, points, timerecord, false);
            }
        }
        else
        {
            if (points > record)
            {
                new_record = true;
                record = points;
                PlayerPrefs.SetInt("idBall", PlayerPrefs.GetInt("numBall", 1));
                Save();
            }


            // In ball mode the game ends when the saved ball count has reached 0.
            if ((PlayerPrefs.GetInt("balls", 0)) > 0)
            {
                Set(-point1, points, record, false);
            }
            else
            {
                Set(-point1, points, record, true);
            }
        }

	

        PlayerPrefs.Save ();
		thePauseMenu ();
	}

	public void openPanel(GameObject panel)
	{
		panel.gameObject.SetActive (true);
	}

	/// <summary>
	/// Plays only the reverse animation. The panel object stays active.
	/// </summary>
	public void closepanelanimExit(Animator anim)
	{
		StartCoroutine (closePanelAnimExitIE (anim));
	}
	private IEnumerator closePanelAnimExitIE(Animator anim)
	{
		anim.Play ("PanelanimInverse");
		yield return new WaitForSeconds (0f);
	}

	public void closepanelanim(Animator anim)
	{
		StartCoroutine (closePanelAnimIE (anim));
	}
	private IEnumerator closePanelAnimIE(Animator anim)
	{
		anim.Play ("PanelFinishInverse");
		yield return new WaitForSeconds (0f);
	}

	/// <summary>
	/// Hides the panel after 1 second of scaled time, so with a time scale of 0 it would stay
	/// visible.
	/// </summary>
	public void closepanel(GameObject panel)
	{
		StartCoroutine (closePanelIE (panel));
	}
	private IEnumerator closePanelIE(GameObject panel)
	{
		yield return new WaitForSeconds (1f);
		panel.gameObject.SetActive (false);
	}

	public void NextRound()
	{

		// Clears the per-round achievement flags and scoreScript's istop counters before the round
		// number changes.
		PlayerPrefs.SetInt ("achivment4", 0);
		panelFinishRound.gameObject.SetActive (false);
       
		scoreScript.istop1 = 0;
		scoreScript.istop2 = 0;
		scoreScript.istop3 = 0;
		PlayerPrefs.SetInt("achivment1", 0);
		PlayerPrefs.SetInt("achivment4", 0);
		// Assumes showScore.imggoal holds at least 10 images.
		for (int i = 0; i < 10; i++)
		{
			showScore.imggoal [i].gameObject.SetActive (false);
		}
			
		round++;
		PlayerPrefs.SetInt ("roundmax", round);
		// The ranking is updated here directly and again inside Save two lines below.
		rnkcontroll.update_user();
		PlayerPrefs.Save ();
        Save();
        // Load refreshes coin and music from PlayerPrefs after the save.
        Load();

        StartCoroutine (ChangeRound());
	}

    /// <summary>
    /// Transition to the next round. Fade in, swap the background, city image and label, hide the
    /// finish panel, play the start and counter animations, then restart scoring about 7.5 seconds
    /// after the call.
    /// </summary>
    private IEnumerator ChangeRound()
    {
        goFade.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        animFade.Play("FadeIn");
        // The arrays are indexed by round - 1, so each needs an entry for every round the game can
        // reach.
        showScore.backGroundImg.sprite = showScore.imgbackarray[round - 1];
        showScore.imgNameCity.sprite = showScore.imgNameCityArray[round - 1];
        txtRound.text = textCore.strRound[round-1];

        yield return new WaitForSeconds(1.5f);
		panelFinishRound.gameObject.SetActive (false);
        yield return new WaitForSeconds(0.5f);
        goFade.gameObject.SetActive(false);
        Counter.Play("Counteranim");
		animStartRound.Play("StartRound");
		scoreScript.shoot = 0;
        scoreScript.istop1 = 0;
        scoreScript.istop2 = 0;
        scoreScript.istop3 = 0;
        yield return new WaitForSeconds(2.5f);
        animStartRound.Play("IdleStartRound");
        yield return new WaitForSeconds(1.5f);
        Counter.Play("IdleCounteranim");
		audioSourceEndStart.clip = startSound;
		audioSourceEndStart.Play();
        animNameCity.Play("imgNameCityanim");
        // Scoring restarts before the name-city animation finishes. The timers restart only in
        // timed mode.
        scoreScript.startScoreScript();
        if (Timeing)
        {
            showScore.startchorno();
            showScore.startTimer();

        }
        yield return new WaitForSeconds(2.5f);
        animNameCity.Play("IdleImgName");

        // isRoundFinish is cleared last, 2.5 seconds after scoring resumed.
        scoreScript.isRoundFinish = 0;
    }

    /// <summary>
    /// Opening sequence of the first round. It works like ChangeRound without the fade, and scoring
    /// starts after 4 seconds.
    /// </summary>
    private IEnumerator ChangeRoundStart()
    {
        if (Timeing)
        {
            showScore.stopChorno();
            showScore.stopTimer();
      
        }
        // Indexed by round - 1, so round must already be at least 1 when this runs.
        showScore.backGroundImg.sprite = showScore.imgbackarray[round - 1];
        showScore.imgNameCity.sprite = showScore.imgNameCityArray[round - 1];
        animStartRound.Play("StartRound");
        scoreScript.shoot = 0;
        yield return new WaitForSeconds(2.5f);
        animStartRound.Play("IdleStartRound");
        Counter.Play("Counteranim");
        yield return new WaitForSeconds(1.5f);
        Counter.Play("IdleCounteranim");
        audioSourceEndStart.clip = startSound;
        audioSourceEndStart.Play();
        animNameCity.Play("imgNameCityanim");
        scoreScript.startScoreScript();
        if (Timeing)
        {
            showScore.startchorno();
            showScore.startTimer();

        }
        yield return new WaitForSeconds(2.5f);
        animNameCity.Play("IdleImgName");
    }


    /// <summary>
    /// Starts scoreScript after 4.5 seconds.
    /// </summary>
    private IEnumerator Example()
	{
		yield return new WaitForSeconds(4.5f);
		scoreScript.startScoreScript ();
	}
	/// <summary>
	/// Fires the counter's Count trigger after 1.5 seconds.
	/// </summary>
	private IEnumerator waitcounter()
	{
		yield return new WaitForSeconds(1.5f);
		Counter.SetTrigger ("Count");
	}
	/// <summary>
	/// Starts the chrono and timer after 4.5 seconds.
	/// </summary>
	private IEnumerator wait()
	{
		yield return new WaitForSeconds(4.5f);

		showScore.startchorno ();
        showScore.startTimer();

    }
    	
		
	//-----------------------------------------------------------
	public void RestartHelp()
	{
        // Time scale is reset first so that goToMain's WaitForSeconds can complete.
        Time.timeScale = 1;
        panelFinishRound.gameObject.SetActive(false);

        // Reset rewrites the saved ball count for the current mode before the scene changes.
        Reset();
        if (Timeing)
        {
            // Writing a nonzero Time lets Awake pick timed mode again on the next load of this
            // scene.
            PlayerPrefs.SetInt("Time", 10);
        }
        else
        {
            PlayerPrefs.SetInt("Time", 0);
        }
        // The restart flag is saved for the MainMenu scene to read.
        PlayerPrefs.SetInt("restart", 1);
        PlayerPrefs.Save();
        goToMainFunc("MainMenu");
    }

    public void Restart()
    {
        Time.timeScale = 1;
        panelFinishRound.gameObject.SetActive(false);
        // Unlike RestartHelp, this updates the ranking before restarting.
        Save();
        Reset();
        if (Timeing)
        {
            PlayerPrefs.SetInt("Time", 10);
        }
        else
        {
            PlayerPrefs.SetInt("Time", 0);
        }
        PlayerPrefs.SetInt("restart", 1);
        PlayerPrefs.Save();
        goToMainFunc("MainMenu");
    }
    //--------------------------------------------------------------
    private void Load()
    {	
        // Load refreshes only the coin and music fields. A music key that was never saved counts
        // as on.
        coin = PlayerPrefs.GetInt("coin", 0);
        music = PlayerPrefs.GetInt("music", 1) == 1 ? true : false;
    }

    private void Save()
    {
          // Writes no values of its own: it pushes the user to the ranking through rnkcontroll and
          // then flushes PlayerPrefs.
          rnkcontroll.update_user();
		PlayerPrefs.Save ();
    }

    private void Reset()
    {
        // The starting ball count is 1 in timed mode and max_balls (10) otherwise, and it is saved
        // at once.
        if (Timeing)
        {
                PlayerPrefs.SetInt("balls", 1);

        }
        else
        {
            max_balls = 10;
            PlayerPrefs.SetInt("balls", max_balls);
        }
        PlayerPrefs.Save();

        new_record = false;
        points = combo = 0;
        // round returns to 1, which is the lowest value the round - 1 indexing in ChangeRound and
        // ChangeRoundStart accepts.
        round = 1;
    }

	//-----------------------------------------------------------
    private IEnumerator enterToGamePlay()
    {
        // Gives the entry panel one second of scaled time before it is hidden.
        yield return new WaitForSeconds(1f);
        panelEnterSence.gameObject.SetActive(false);
    }
    private IEnumerator goToMain(string scene)
    {
        // The transition panel is shown, and the load starts after 0.5 seconds plus one frame.
        panelGotoSence.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f); 
		yield return null;
		AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
		// While activation is held back, Unity's async load stops at a progress of 0.9. The loop
		// then allows activation and waits, one frame at a time, until the load finishes.
		ao.allowSceneActivation = false;
		while (!ao.isDone) {
			if (ao.progress == 0.9f) {
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
    }
    public void goToMainFunc(string scene) 
	{
		// WaitForSeconds in goToMain runs on scaled time, so the time scale must be 1 before the
		// coroutine starts.
		Time.timeScale = 1;
		StartCoroutine (goToMain(scene));
	}

    //------------------------------------------------------------

    public void Set(int lpoints, int ltotal, int lrecord, bool lend)
    {
        // Stores the round's gain, the running total, the ball-mode record and the end flag that
        // thePauseMenu reads.
        points = lpoints;
        total = ltotal;
        record = lrecord;
        end = lend;
    }
    /// <summary>
    /// Same as Set, except that the record goes to timerecord for the timed mode.
    /// </summary>
    public void Settime(int lpoints, int ltotal, int lrecord, bool lend)
    {
        points = lpoints;
        total = ltotal;
        timerecord = lrecord;
        end = lend;
        
    }

    /// <summary>
    /// The paid resume: 500 coins buy two more balls. The finish panel is hidden first in either
    /// case.
    /// </summary>
    public void minuse500coin()
    {   
        panelFinishRound.gameObject.SetActive(false);
        // Requires at least 500 saved coins. For example, 480 coins fails the check, so the resume
        // countdown is stopped and panelNoCoin is shown.
        if ((PlayerPrefs.GetInt("coin", 0) - 500) >= 0)
        {
            // Raising resume makes thePauseMenu skip the resume offer the next time the game ends.
            PlayerPrefs.SetInt("resume", PlayerPrefs.GetInt("resume", 0) + 1);
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) - 500);
            coin = PlayerPrefs.GetInt("coin", 0);
            // Adds 2 to the saved ball count, and the label is then refreshed from the saved
            // value.
            PlayerPrefs.SetInt("balls", PlayerPrefs.GetInt("balls", 0) + 2);
             PlayerPrefs.Save();
            txtnumball.text = (PlayerPrefs.GetInt("balls", 0)).ToString();
            txtImgCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
            panelresume.gameObject.SetActive(false);
            imgCoin.gameObject.SetActive(false);
            scoreScript.resumgame = true;
            scoreScript.startScoreScript();
            // If the round's ten shots were already used, the game moves straight on to the next
            // round.
            if (scoreScript.shoot == 10)
            {

                NextRound();

            }

        }
        else
        {
            waitResumeStop();
            panelNoCoin.gameObject.SetActive(true);
        }
        

    }
    

    /// <summary>
    /// Fills the end-of-round menu with the best score for the mode, the total and the accuracy,
    /// awards accuracy achievements, and when end is set either offers the resume or shows the
    /// finish panel.
    /// </summary>
    public void thePauseMenu()
    {

        if (Timeing)
        {
            txtbestscmenu.text = Fa.faConvert(timerecord.ToString());

        }
        else
        {
            txtbestscmenu.text = Fa.faConvert(record.ToString());

        }


		txtscoremenu.text = Fa.faConvert(total.ToString());
		// Accuracy is goals as a percentage of ten shots per round. For example, 17 goals in round
		// 2 give 1700 / 20 = 85, shown as "85 %".
		txtaccuracy.text = Fa.faConvert(((float)(scoreScript.goal * 100) / (10 * round)).ToString("00") + " %");
        fAccuracy = (float)(scoreScript.goal*100) / (10 * round);


        // The three achievement checks are independent. For example, round 3 at 93 percent earns
        // both 8 and 34.
        if (round <=5 && fAccuracy > 80)
        {
            scoreScript.achivmentPlay.EarnAchivment(8);

        } 
        if(round>10 && fAccuracy > 90)
        {
            scoreScript.achivmentPlay.EarnAchivment(17);

        }
        if (round <10 && fAccuracy >=90)
        {
            scoreScript.achivmentPlay.EarnAchivment(34);

        }

        if (end)
        {
            if(Timeing)
            {
                // The resume offer appears only while resume is below 1, which means once per
                // game, because Start clears it and minuse500coin raises it.
                if (PlayerPrefs.GetInt("resume", 0) < 1)
                {
                    txtImgCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
                    coin = PlayerPrefs.GetInt("coin", 0);

                    panelresume.SetActive(true);
                    imgCoin.gameObject.SetActive(true);
                    txtResumeTime.gameObject.SetActive(true);
                    txtResumeRecord.gameObject.SetActive(false);
                    // Started by name so that waitResumeStop can stop it through StopCoroutine
                    // with the same string.
                    StartCoroutine("waitresume");
                }
                else
                {
                    
                    audioSourcePanelFinish.clip = endSound;
                    audioSourcePanelFinish.Play();
                    

                    panelFinishRound.gameObject.SetActive(true);


                    
                    if (new_record == true)
                    {
                        // The newRecord counter shows panelComment on every second new record and
                        // then resets to 0.
                        PlayerPrefs.SetInt("newRecord", (PlayerPrefs.GetInt("newRecord", 0) + 1));
                        if (PlayerPrefs.GetInt("newRecord", 0) == 2)
                        {
                            panelComment.gameObject.SetActive(true);
                            PlayerPrefs.SetInt("newRecord", 0);
                        }
                        StartCoroutine(newRecordAnim());
                        btnShare.gameObject.SetActive(true);
                        btnRanking.gameObject.SetActive(true);
                    }
                }
            }
            else
            {

                if (PlayerPrefs.GetInt("resume", 0) < 1)
                {
                    txtImgCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
                    coin = PlayerPrefs.GetInt("coin", 0);
                    panelresume.SetActive(true);
                    imgCoin.gameObject.SetActive(true);
                    img2ball.gameObject.SetActive(true);
                    StartCoroutine("waitresume");
                }
                else
                {
                    audioSourcePanelFinish.clip = endSound;
                    audioSourcePanelFinish.Play();
                    panelFinishRound.gameObject.SetActive(true);

                    if (new_record == true)
                    {
                        PlayerPrefs.SetInt("newRecord", (PlayerPrefs.GetInt("newRecord", 0) + 1));

                        if (PlayerPrefs.GetInt("newRecord", 0) == 2)
                        {

                            panelComment.gameObject.SetActive(true);
                            PlayerPrefs.SetInt("newRecord", 0);
                        }
                        PlayerPrefs.Save();
                        btnShare.gameObject.SetActive(true);
                        btnRanking.gameObject.SetActive(true);
                        StartCoroutine(newRecordAnim());
                    }
                }

            }


            // Game-over state: the failure image and restart button replace the success image and
            // next button.
            txtpanel.text = Fa.faConvert("پایان بازی");

            imgFaild.gameObject.SetActive(true);
            imgSucsses.gameObject.SetActive(false);

            btnnext.gameObject.SetActive(false);
            btnrestart.gameObject.SetActive(true);
        }


    }

	/// <summary>
	/// Shown when a round is passed. It may show a local ad or a video, grants coin rewards on
	/// rounds 5, 15, 20 and 30, and opens the power-up shop on the rounds listed in intShowPowerUp.
	/// </summary>
	public void finishRoundPanelOpen()
	{

		// The local ad panel is considered at most once per 300 seconds of real time. For example,
		// calls at 320 and 500 seconds: the first shows the panel and sets timePassed to 320, and
		// the second is skipped.
		if (Time.realtimeSinceStartup - timePassed > 300f) {
			timePassed = Time.realtimeSinceStartup;
			if (PlayerPrefs.GetInt ("localAdStaus", 0) == 1 && PlayerPrefs.GetInt ("localAdInstall", 0) == 0) {
				panelLocalAd.gameObject.SetActive (true);
			}
		}

		panelFinishRound.gameObject.SetActive(true);


		txtpanel.text = Fa.faConvert("پایان مرحله");

		imgFaild.gameObject.SetActive(false);
		imgSucsses.gameObject.SetActive(true);

		btnnext.gameObject.SetActive(true);
		btnrestart.gameObject.SetActive(false);
		coinround = 0;

		Debug.Log ("Check>>"+round);
		// The round-3 video starts on every round divisible by 3.
		if (round % 3 == 0) {
			Debug.Log ("<<<<<<START VIDEO PLAY>>>>>");
			taplighScriptCore.StartVideoRound3 ();
		} else {
			Debug.Log ("else");

		}

		switch (round)
		{

		case 5:

			// Random.Range with int bounds excludes the upper bound, so this yields 100 to 200.
			// The amount is also handed to the video helper as coindouble.
			coinround =Mathf.FloorToInt( UnityEngine.Random.Range (100, 201));
			taplighScriptCore.coindouble = coinround;


			paneldoublecoin.SetActive(true);
			imgCoin.gameObject.SetActive (true);
			StartCoroutine (animationBoxCoin ());
			StartCoroutine (counterScores (coinround));
			break;
		case 15:
			coinround =Mathf.FloorToInt( UnityEngine.Random.Range (200, 301));
			taplighScriptCore.coindouble = coinround;

			paneldoublecoin.SetActive(true);
			imgCoin.gameObject.SetActive (true);
			StartCoroutine (animationBoxCoin ());
			StartCoroutine (counterScores (coinround));
			break;
		case 20:
			coinround = Mathf.FloorToInt( UnityEngine.Random.Range (300, 451));
			taplighScriptCore.coindouble = coinround;

			paneldoublecoin.SetActive(true);
			imgCoin.gameObject.SetActive (true);
			StartCoroutine (animationBoxCoin ());
			StartCoroutine (counterScores (coinround));
			break;
		// Round 30 ends the game: it shows the game-over panel state, grants a fixed 1000 coins
		// through a saved key, and updates the ranking.
		case 30:
			btnnext.gameObject.SetActive(false);
			btnrestart.gameObject.SetActive(true);
			txtpanel.text = Fa.faConvert("پایان بازی");
			imgFaild.gameObject.SetActive(true);
			imgSucsses.gameObject.SetActive(false);
			PlayerPrefs.SetInt ("coin1000FinishRound", 1000);
			coinround = PlayerPrefs.GetInt ("coin1000FinishRound", 1000);
			taplighScriptCore.coindouble = coinround;

			paneldoublecoin.SetActive(true);
			imgCoin.gameObject.SetActive (true);
			StartCoroutine (animationBoxCoin ());
			StartCoroutine (counterScores (coinround));
			btnRanking.gameObject.SetActive(true);

				btnShare.gameObject.SetActive(true);

			rnkcontroll.update_user();
			break;
		}

		if (Timeing)
		{
			showScore.stopChorno ();
            showScore.stopTimer();
     
			// Timed mode stops its timers and uses the time power-up shop. Ball mode below uses
			// the other shop and button setup.
			for (int i = 0; i < intShowPowerUp.Length; i++)
			{
				if (round == intShowPowerUp [i])
				{

					txtImgCoin.text = PlayerPrefs.GetInt ("coin", 0).ToString ();
					coin = PlayerPrefs.GetInt ("coin", 0);
					coreController.settxtpowerup ();
					coreController.manageBtnStartTime ();
					panelPowerUpTime.gameObject.SetActive (true);
					imgCoin.gameObject.SetActive (true);
				}
			}

		}
		else
		{
			for (int i = 0; i < intShowPowerUp.Length; i++)
			{
				if (round == intShowPowerUp [i])
				{
					txtImgCoin.text = PlayerPrefs.GetInt ("coin", 0).ToString ();
					coin = PlayerPrefs.GetInt ("coin", 0);
					coreController.settxtpowerup ();
					coreController.managebtnstart ();

					panelPowerUp.gameObject.SetActive (true);
					imgCoin.gameObject.SetActive (true);
				}
			}
		}
		

	}
		

	private IEnumerator newRecordAnim()
	{

		// After 1.5 seconds the new-record image appears. new_record is then cleared so the record
		// handling does not run again for this record.
		yield return new WaitForSeconds (1.5f);
        imgNewRecord.gameObject.SetActive (true);
		animNewRecord.Play ("NewRecordanim");
		new_record = false;
	}
	/// <summary>
	/// Shared countdown value for waitdblcoin, waitresume and animationBoxCoin. It runs from 1000
	/// down, and the coroutines reset it to 1000 only when their slider reached 0.
	/// </summary>
	private float timeSlider=  1000;
	/// <summary>
	/// Counts timeSlider down one step per wait, fading the fill from green at 1000 to red at 0.
	/// When the slider ends at 0, the double-coin panel closes and the counter resets.
	/// </summary>
	private IEnumerator waitdblcoin(){

		while (timeSlider >= 0) {
			sliderPanelDuble.value = timeSlider;
			temp = timeSlider / 1000;
			imgFillSliderDouble.color = Color.Lerp (Color.red, Color.green, temp);
			// A 0.001-second wait resumes no sooner than a later frame, so the countdown lasts at
			// least 1000 frames.
			yield return new WaitForSeconds (0.001f);
			timeSlider--;
		}
		if (sliderPanelDuble.value == 0)
		{
			paneldoublecoin.gameObject.SetActive(false);
			imgCoin.gameObject.SetActive (false);
			timeSlider = 1000;
		}
		yield return new WaitForSeconds (0.2f);

	}

	public void waitResumeStop()
	{
		// Only stops an instance started with the string name, which is how thePauseMenu and
		// waitResumeStart start it.
		StopCoroutine ("waitresume");
	}
	public void waitResumeStart()
	{
      StartCoroutine ("waitresume");
	}

    /// <summary>
    /// Lerp factor shared by both countdowns: timeSlider divided by 1000.
    /// </summary>
    float temp = 0;
    /// <summary>
    /// Resume countdown: the slider fades from green to red in 0.01-second steps. Once the panel
    /// closes, the finish panel and new-record handling appear if no balls remain or the time is
    /// used up.
    /// </summary>
    private IEnumerator waitresume()
    {
        panelFinishRound.gameObject.SetActive(false);
        while (timeSlider >= 0)
        {
            sliderPanelResume.value = timeSlider;
            temp = timeSlider / 1000;
            imgFillSliderResume.color = Color.Lerp(Color.red, Color.green, temp);
            yield return new WaitForSeconds(0.01f);

            timeSlider--;

        }
        if (sliderPanelResume.value == 0)
        {
            panelresume.SetActive(false);
            imgCoin.gameObject.SetActive(false);
            timeSlider = 1000;
        }
        yield return new WaitForSeconds(1f);

        // This check runs after the countdown whether or not the slider reached 0, so it also
        // covers the timed mode through deltaTime.
        if (PlayerPrefs.GetInt("balls", 0) == 0 || showScore.deltaTime<=0)
        {
            panelFinishRound.gameObject.SetActive(true);
            if (new_record == true)
            {
                PlayerPrefs.SetInt("newRecord", (PlayerPrefs.GetInt("newRecord", 0) + 1));
                if (PlayerPrefs.GetInt("newRecord", 0) == 2)
                {
                    panelComment.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("newRecord", 0);

                }

                btnShare.gameObject.SetActive(true);
                btnRanking.gameObject.SetActive(true);
                StartCoroutine(newRecordAnim());
            }

        }
    }

	/// <summary>
	/// Coin-box reward sequence. It opens the box after 0.55 seconds, shows the coins 1.3 seconds
	/// later, credits coinround to the saved coins, and after another 1.2 seconds starts the
	/// double-coin countdown.
	/// </summary>
	private IEnumerator animationBoxCoin(){
		sliderPanelDuble.value = timeSlider;
		imgFillSliderDouble.color = Color.green;
		txtImgCoin.text = PlayerPrefs.GetInt ("coin", 0).ToString ();
		coin = PlayerPrefs.GetInt ("coin", 0);
		boxCoinDoubleCoin.Play ("BoxCoin");
		yield return new WaitForSeconds (0.55f);
		boxDoubleCoinClose.gameObject.SetActive(false);
		boxDoubleCoinOpen.gameObject.SetActive(true);
		yield return new WaitForSeconds (1.3f);
		coins.gameObject.SetActive (true);
		// counterImgCoin starts before the coins are added on the next line, so it reads the old
		// saved total and counts up to old total plus coinround.
		StartCoroutine (counterImgCoin (coinround));

		PlayerPrefs.SetInt ("coin", (PlayerPrefs.GetInt ("coin", 0) + coinround));
		// The clip index is always 0 to 3, so audioClipCoin needs at least four entries.
		int randomCoinAudio = UnityEngine.Random.Range (0, 10000000) % 4;
		audioSource.clip = audioClipCoin [randomCoinAudio];
		audioSource.Play ();
		coin = PlayerPrefs.GetInt ("coin", 0);
		PlayerPrefs.Save ();
		yield return new WaitForSeconds (1.2f);
		    videoBtnDoubleCoinWiggle.Play ("DoubleCoinWiggleVideo");				
		// Started by name so that btnww can stop it with StopCoroutine and the same string.
		StartCoroutine ("waitdblcoin");
    }
    /// <summary>
    /// Replays the coin box. A double-coin countdown still running is stopped and its value reset,
    /// because animationBoxCoin starts a new one at its end on the shared timeSlider.
    /// </summary>
    public void btnww()
    {
        paneldoublecoin.gameObject.SetActive(true);


     
        imgCoin.gameObject.SetActive(true);
        StopCoroutine("waitdblcoin");
        timeSlider = 1000;
        StartCoroutine(animationBoxCoin());

    }
	/// <summary>
	/// Shared across calls of counterScores, which resets it to 0 at its end so the next count
	/// starts from zero.
	/// </summary>
	private int displayScore ;
	/// <summary>
	/// Counts up in steps of 4 and may overshoot. For example, a target of 150 reaches 152 and is
	/// then set back to 150. counterImgCoin, which runs at the same time, counts in its own
	/// variable.
	/// </summary>
	private IEnumerator counterScores(int numberOfCoinRound)
	{

		yield return new WaitForSeconds(1.1f);
		while (displayScore < numberOfCoinRound)
		{
			if (displayScore != numberOfCoinRound)
			{
				yield return new WaitForSeconds(0.001f);
				if (displayScore < numberOfCoinRound)
					displayScore += 4;
			}
			txtcoindouble.text = "+"+displayScore;
			if (!audioSourceCollection.isPlaying) {
				audioSourceCollection.clip = coinCollection;
				audioSourceCollection.Play ();
			}
		}

		if (displayScore != numberOfCoinRound)
		{
			displayScore = numberOfCoinRound;
			txtcoindouble.text = "+"+ displayScore;
		}
		particleCounter.gameObject.SetActive (false);
		displayScore = 0;
	}

	/// <summary>
	/// Counts the coin label up in steps of 3 from the saved total. For example, 100 saved and 151
	/// won give a target of 251: the count passes 250, reaches 253, and is then set back to 251 and
	/// saved.
	/// </summary>
	public IEnumerator counterImgCoin(int numberOfCoinRound)
	{
		int displayScore = PlayerPrefs.GetInt ("coin",0);
		numberOfCoinRound += displayScore;
		while (displayScore < numberOfCoinRound)
		{
			if (displayScore != numberOfCoinRound)
			{
				yield return new WaitForSeconds(0.001f);
				if (displayScore < numberOfCoinRound)
					displayScore += 3;


			}

			txtImgCoin.text = displayScore.ToString ();
		}

		if (displayScore != numberOfCoinRound)
		{
			displayScore = numberOfCoinRound;

			txtImgCoin.text = displayScore.ToString ();
			// This save runs only after an overshoot, and it writes the same target total that
			// animationBoxCoin stored, unless the saved coins changed in between.
			PlayerPrefs.SetInt ("coin",displayScore );

		}

		displayScore = 0;
	}

	public void openRanking() 
	{
		// The openRanking flag is saved before leaving for MainMenu.
		PlayerPrefs.SetInt ("openRanking", 1);
		goToMainFunc("MainMenu");
	}

    /// <summary>
    /// Reloads the power-up counts for the current mode into both powerUpCore and this class.
    /// Unlike Start, it sets each button's interactable state both ways, so buttons come back on
    /// after a purchase.
    /// </summary>
    public void setPowerUps()
    {
        if (Timeing)
        {

            txtbestscmenu.text = Fa.faConvert(timerecord.ToString());
            btnFullTime.gameObject.SetActive(true);
            btnIncTime.gameObject.SetActive(true);
            btnDblTime.gameObject.SetActive(true);
            btnDecTime.gameObject.SetActive(true);
            powerUpCore.fullTime = PlayerPrefs.GetInt("fulldottime", 0);
            powerUpCore.doubleTime = PlayerPrefs.GetInt("dbltime", 0);
            powerUpCore.decTime = PlayerPrefs.GetInt("dectime", 0);
            powerUpCore.incraseTime = PlayerPrefs.GetInt("inctime", 0);
            fullTime = PlayerPrefs.GetInt("fulldottime", 0);
            doubleTime = PlayerPrefs.GetInt("dbltime", 0);
            incraseTime = PlayerPrefs.GetInt("inctime", 0);
            decTime = PlayerPrefs.GetInt("dectime", 0);
            if (fullTime == 0)
            {
                btnFullTime.interactable = false;
            }
            else
            {
                btnFullTime.interactable = true;
            }
            if (incraseTime == 0)
            {
                btnIncTime.interactable = false;
            }
            else
            {
                btnIncTime.interactable = true;
            }
            if (doubleTime == 0)
            {
                btnDblTime.interactable = false;
            }
            else
            {
                btnDblTime.interactable = true;
            }
            if (decTime == 0)
            {
                btnDecTime.interactable = false;
            }
            else
            {
                btnDecTime.interactable = true;
            }
            txtNumFullTime.text = fullTime.ToString();
            txtNumDecTime.text = decTime.ToString();
            txtNumDblTime.text = doubleTime.ToString();
            txtNumIncTime.text = incraseTime.ToString();

        }
        else
        {

				txtbestscmenu.text = Fa.faConvert(record.ToString());

            btnFullDot.gameObject.SetActive(true);
            btnReduce.gameObject.SetActive(true);
            btnDuoble.gameObject.SetActive(true);
            powerUpCore.fulldotnum = PlayerPrefs.GetInt("fulldot", 0);
            powerUpCore.decresaenum = PlayerPrefs.GetInt("decdis", 0);
            powerUpCore.doublesconum = PlayerPrefs.GetInt("doublescore", 0);
            fulldotnum = PlayerPrefs.GetInt("fulldot", 0);
            decresaenum = PlayerPrefs.GetInt("decdis", 0);
            doublesconum = PlayerPrefs.GetInt("doublescore", 0);

            if (fulldotnum == 0)
            {
                btnFullDot.interactable = false;
            }
            else
            {
                btnFullDot.interactable = true;
            }
            if (decresaenum == 0)
            {
                btnReduce.interactable = false;
            }
            else
            {
                btnReduce.interactable = true;
            }
            if (doublesconum == 0)
            {
                btnDuoble.interactable = false;
            }
            else
            {
                btnDuoble.interactable = true;
            }
            txtnumdbl.text = doublesconum.ToString();
            txtnumdec.text = decresaenum.ToString();
            txtnumfull.text = fulldotnum.ToString();
        }
    }

	public void loadExit()
	{
		// Time scale is set back to 1 before the exit panel replaces the pause panel.
		Time.timeScale = 1;
		panelExit.gameObject.SetActive (true);
		panelPauseGame.gameObject.SetActive (false);

	}
	public void closeGameObject(GameObject gb)
	{
		gb.gameObject.SetActive (false);
	}
}
