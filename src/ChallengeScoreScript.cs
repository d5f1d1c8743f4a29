/*
 * Spawns balls, counts shots and baskets, scores them, and shows the clean and combo popups during
 * a challenge round. It also adds time bonuses to the clock in ChallengeShowScript.
 * startScoreScript spawns the first ball. Shot counts a throw and arms a one-second timer, which
 * FixedUpdate runs down before newBall spawns the next ball. BallSpecChallenge calls Score on a
 * basket and breakCombo on a ground miss. When ChallengeShowScript raises isFinishTime, the next
 * physics step calls finishTime, which hands the score to ChallengeGameScript.FinishRound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ChallengeScoreScript : MonoBehaviour
{

    /// <summary>
    /// Seconds left before the clean popup is hidden.
    /// </summary>
    private float timeCleanSprite = 0;
    private float timeNumGoalSprite = 0;
    /// <summary>
    /// Current streak of baskets; a ground miss sets it back to zero through breakCombo.
    /// </summary>
    private int numGoal;
    public int goal;
    private int shoot;
    private int score;

    private int randomBallChallenge;

    public GameObject basketball;
    public GameObject cleanSprite;
    public GameObject numGoalSprite;
    public GameObject[] ballChallenge;
    public GameObject gameObjectBalls;
    public GameObject mahdodeTouch;

    public Image imgNumGoal1;
    public Image imgNumGoal2;
    public Sprite[] sprNumGoal;
    public Sprite[] sprSelectBall;

    public ChallengeShowScript showScoreChallenge;
    public ChallengeGameScript gameScriptChallenge;

    /// <summary>
    /// Index 0 and 1 give the bounds of the spawn area; in Move mode x starts from 0 instead of
    /// scopeX[0].
    /// </summary>
    public float[] scopeX;
    public float[] scopeY;
    public float scopeZ;

    public AudioClip[] audioClipClean;
    public AudioClip[] audioClipNumGoal;
    public AudioClip endOfRoundSound;

    public AudioSource audioSourceClean;
    public AudioSource audioSourceNumGoal;
    public AudioSource audioSourceEndStart;

    private bool cleanShotAudio;
    private bool isAmazingAudio;
    /// <summary>
    /// Set by WastedBall; while it is true, timeBall runs down toward the next spawn.
    /// </summary>
    private bool down=false;
    private bool endTime = false;
    public bool resumeGame = false;
    public bool isFinishTime = false;
    public bool isBallGoal = false;

    /// <summary>
    /// Delay in seconds between a throw and the next ball.
    /// </summary>
    private float timeBallDown = 1;
    /// <summary>
    /// How long the clean and combo popups stay visible.
    /// </summary>
    private float timeSprite = 2;
    private float timeBall = 2;

    void FixedUpdate()
    {
        // The flag is raised by the clock coroutine and acted on here, so the round ends on a
        // physics step.
        if (isFinishTime == true)
        {
            isFinishTime = false;
            finishTime();
        }

        if (down == true && timeBall > 0)
        {

            timeBall -= Time.fixedDeltaTime;
        }
        else if (timeBall <= 0)
        {
            Debug.Log("timeBall<=0");
            newBall();
            timeBall = timeBallDown;
        }
        if (timeCleanSprite > 0)
        {
            timeCleanSprite -= Time.fixedDeltaTime;
        }
        else
        {
            cleanSprite.SetActive(false);
        }
        if (timeNumGoalSprite > 0)
        {
            timeNumGoalSprite -= Time.fixedDeltaTime;
        }
        else
        {
            numGoalSprite.gameObject.SetActive(false);
        }
    }
    public float calcuteTime(float mytime)
    {
        float result = (mytime * 2000) / 33;
        return result;
    }
	

    public void startScoreScript(){
        if (resumeGame == true)
        {
            destroyball();
            // The clock is stopped before it is restarted so that only one countdown coroutine is
            // running it.
            showScoreChallenge.stopChorno();
            // calcuteTime(15) adds about 909.1 ticks, 15 s of extra time.
            showScoreChallenge.deltaTime = showScoreChallenge.deltaTime + calcuteTime(15);
            endTime = false;
            showScoreChallenge.startChorno();
            gameScriptChallenge.endtime = false;
            resumeGame = false;
        }
        showScoreChallenge.enabled = true;
        newBall();
    }

    void destroyball()
    {
        if (gameObjectBalls != null)
        {
            Debug.Log("gameobject ball is not null");
            // The ball's shadow is destroyed separately from the ball itself.
            Destroy(gameObjectBalls.GetComponent<BallShot>().shadow);
            Destroy(gameObjectBalls);
        }
    }
    public void newBall()
    {

        down = false;
        // After the clock has run out no ball is spawned, and endTime records that.
        if (gameScriptChallenge.endtime)
		{
			endTime = true;
            return;
		}
		else
		{
			endTime = false;
		}



        // Random.Range(0, 4000) % 4 gives 0 to 3, so ballChallenge needs four prefabs.
        randomBallChallenge = Random.Range(0, 40 * 100) % 4;
        print("RandomBall>>>" + randomBallChallenge);
        // numBall is stored 1-based, with a default of 1, so it maps to sprSelectBall index 0.
        basketball.GetComponent<SpriteRenderer>().sprite = sprSelectBall[PlayerPrefs.GetInt("numBall", 1) - 1];
        if (PlayerPrefs.GetInt("Move", 0) == 1)
        {
            gameObjectBalls = Instantiate(basketball, new Vector3(Random.Range(0f, scopeX[1]), Random.Range(scopeY[0], scopeY[1]), scopeZ), Quaternion.identity) as GameObject;
        }
        if (PlayerPrefs.GetInt("Dafe", 0) == 1)
        {
            gameObjectBalls = Instantiate(basketball, new Vector3(Random.Range(scopeX[0], scopeX[1]), Random.Range(scopeY[0], scopeY[1]), scopeZ), Quaternion.identity) as GameObject;
        }
        if (PlayerPrefs.GetInt("Object", 0) == 1)
        {

            // Object mode spawns one of the ballChallenge prefabs instead of the basketball.
            gameObjectBalls = Instantiate(ballChallenge[randomBallChallenge], new Vector3(Random.Range(scopeX[0], scopeX[1]), Random.Range(scopeY[0], scopeY[1]), scopeZ), Quaternion.identity) as GameObject;

        }
    }
    public void Shot()
    {
        shoot++;
        // For example, 3 goals in 4 shots gives "75 %"; the "00" format pads 5 to "05", and 100
        // stays "100".
        gameScriptChallenge.txtAccuracy.text = Fa.faConvert((goal * 100f / shoot).ToString("00") + " %");
        // Every throw schedules the next ball, whatever its outcome.
        WastedBall();
    }
    public void WastedBall()
    {
        down = true;
        timeBall = timeBallDown;

    }
    public void breakCombo()
    {
        numGoal = 0;
    }


    public void Score(bool clean,bool isAmazing)
    {
        cleanShotAudio = clean;
        isAmazingAudio = isAmazing;
        numGoal++;

        // The combo popup appears only from the second basket in a streak on.
        if (numGoal > 1)
        {
            if (numGoal < 10)
            {
                // Below ten, the single digit goes to imgNumGoal2 and the tens image is hidden;
                // sprNumGoal needs the ten digit sprites 0 to 9.
                imgNumGoal2.sprite = sprNumGoal[(numGoal % 10)];
                imgNumGoal1.gameObject.SetActive(false);
            }
            else
            {
                imgNumGoal1.gameObject.SetActive(true);
                imgNumGoal1.sprite = sprNumGoal[(numGoal % 10)];
                // For example, a streak of 23 shows 2 in imgNumGoal2 and 3 in imgNumGoal1.
                imgNumGoal2.sprite = sprNumGoal[(numGoal / 10)];
            }
            showSprite("numgoal");
        }
        if (clean == true)
        {
            showSprite("clean");
            showScoreChallenge.stopChorno();
            // Every basket adds about 121.2 ticks (2 s), capped at calcuteTime(40), about 2424.2.
            // From 2400, adding 121.2 would give 2521.2, so the clock is set to 2424.2 instead.
            if (showScoreChallenge.deltaTime + calcuteTime(2) < calcuteTime(40))
            {
                showScoreChallenge.deltaTime = showScoreChallenge.deltaTime + calcuteTime(2);
            }
            else
            {
                showScoreChallenge.deltaTime = calcuteTime(40);
            }
            showScoreChallenge.startChorno();


            // A clean shot adds 160 to 300 points on top of the normal score. Example: 720 × 0.8 =
            // 576, plus 2 × 130 = 260, plus 200, gives 1036; the whole sum is truncated to an int.
            score = score + (int)(Random.Range(700, 751) * Random.Range(0.7f, 1f) + (numGoal) * Random.Range(120, 151) + Random.Range(160, 301));

        }
        else
        {
            showScoreChallenge.stopChorno();
            if (showScoreChallenge.deltaTime + calcuteTime(2) < calcuteTime(40))
            {
                showScoreChallenge.deltaTime = showScoreChallenge.deltaTime + calcuteTime(2);
            }
            else
            {
                showScoreChallenge.deltaTime = calcuteTime(40);
            }
            showScoreChallenge.startChorno();
            score = score + (int)(Random.Range(700, 751) * Random.Range(0.7f, 1f) + (numGoal) * Random.Range(120, 151));

        }
        if (showScoreChallenge.deltaTime > calcuteTime(40))
        {
            showScoreChallenge.deltaTime = calcuteTime(40);
        }
        gameScriptChallenge.txtScore.text = score.ToString();
        gameScriptChallenge.txtScoreMenu.text = score.ToString();
        if (endTime)
        {
            return;
        }

    }
    IEnumerator FinishBall()
    {
        yield return new WaitForSeconds(0.1f);

        if (gameObjectBalls != null)
        {
            Destroy(gameObjectBalls.GetComponent<BallShot>().shadow);
            Destroy(gameObjectBalls);
        }
    }

    public void finishTime()
    {

        if (gameScriptChallenge.endtime)
        {
            showScoreChallenge.enabled = false;
            gameScriptChallenge.FinishRound(score);
        }
    }
    /// <summary>
    /// "clean" shows the clean popup with one of four sounds; "numgoal" shows the combo popup, and
    /// its voice plays only when the shot was neither clean nor amazing.
    /// </summary>
    private void  showSprite(string sprite_name)
    {
        switch (sprite_name){
        case "clean":
				cleanShotAudio = true;
            // The popup is placed at random inside a fixed rectangle in world units.
            cleanSprite.transform.position = new Vector3(Random.Range(-483f / 100, -322f / 100), Random.Range(231f / 100, 341f / 100), 0);
            cleanSprite.SetActive(true);
            timeCleanSprite = timeSprite;
            int a = Random.Range(0, 10000000) % 4;
            audioSourceClean.clip = audioClipClean[a];
            audioSourceClean.Play();
            break;

            case "numgoal":
            numGoalSprite.transform.position = new Vector3(Random.Range(-534f / 100, 334f / 100), Random.Range(-536f / 100, -41f / 100), 0);
            numGoalSprite.gameObject.SetActive(true);
            timeNumGoalSprite = timeSprite;
            // b runs from 0 to 7, so audioClipNumGoal needs eight clips.
            int b = Random.Range(0, 10000000) % 8;
            if (cleanShotAudio == false && isAmazingAudio == false)
			{
                audioSourceNumGoal.clip = audioClipNumGoal[b];
                // Clips 5 to 7 play only when the streak is a multiple of three, and the others
                // when it is even. For a streak of 4, b = 2 plays but b = 6 stays silent.
                if (b > 4)
                {
                    if ((numGoal % 3) == 0)
                    {
                        audioSourceNumGoal.Play();
                    }
                }
                else
                {
                    if ((numGoal % 2) == 0)
                    {
                        audioSourceNumGoal.Play();
                    }
                }

            }

            break;
        }
    }

}
