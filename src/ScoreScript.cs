/*
 * Runs the scoring side of a ball-shooting round. startScoreScript copies or restores round state
 * from gameScript and spawns the first ball. Each release goes through Shot and WastedBall, which
 * set down; FixedUpdate then counts a cooldown and spawns the next ball in one of three x zones,
 * weighted by per-round quotas. Score handles a basket: it shows the streak, gives back balls or
 * clock time, adds points, updates records and grants achievements. DestroyedBall, Finish10Shoot
 * and finishTime end the round through gameScript. State is shared through the "balls" PlayerPrefs
 * key, the static countdowns and the public counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ScoreScript : MonoBehaviour
{
    /// <summary>
    /// Shots allowed per round; newBall ends the round once shoot reaches this value.
    /// </summary>
    public int limit = 10;
    public int default_score = 100;
    /// <summary>
    /// These timers are static, so every instance shares them and they keep their values across
    /// scene reloads; showSprite sets the two sprite countdowns to sprite_countdown and FixedUpdate
    /// runs them down.
    /// </summary>
    private static float clean_countdown;
    private static float numGoal_countdown;
    /// <summary>
    /// cooldown is the delay before the next ball; FixedUpdate counts it down only while down is
    /// true, and WastedBall resets it to ball_cooldown on each release.
    /// </summary>
    private static float ball_cooldown = 1;
    private static float cooldown = 2;
    private static float sprite_countdown = 2;
    /// <summary>
    /// X of the most recently spawned ball; Score uses it so shots taken further toward scopex[3]
    /// earn more.
    /// </summary>
    private float distancex;
    /// <summary>
    /// Consecutive baskets: Score increments it and breakCombo zeroes it.
    /// </summary>
    public int NumGoal = 0;
    /// <summary>
    /// Per-round tables read at index round - 1, so round runs from 1 to 15 here. Each min/max pair
    /// bounds a random score term in Score, and the integer UnityEngine.Random.Range never returns
    /// the max itself.
    /// </summary>
    public int[] min1 = new int[15];
    public int[] max1 = new int[15];
    public int[] min2 = new int[15];
    public int[] max2 = new int[15];
    public int[] min3 = new int[15];
    public int[] max3 = new int[15];
    /// <summary>
    /// Percent of a round's ten balls to place in each x zone; newBall turns them into quotas, e.g.
    /// 30 becomes 3.0 balls.
    /// </summary>
    public int[] darsad1 = new int[15];
    public int[] darsad2 = new int[15];
    public int[] darsad3 = new int[15];
    /// <summary>
    /// Per-round time bonus for a plain and a clean basket in timed mode, given in the units that
    /// calcuteTime converts.
    /// </summary>
    public int[] timegoal = new int[30];
    public int[] timecleangoal = new int[30];
    private bool timeing = false;
    /// <summary>
    /// Four x bounds that cut the spawn strip into three zones: scopex[0]–[1], [1]–[2] and [2]–[3].
    /// scopey is the y range that all three zones share.
    /// </summary>
    public float[] scopex = new float[4];
    public float[] scopey = new float[2];
    public bool resumgame = false;
    public GameObject basketball, cleansprite, goNumGoal;
    public GameObject[] ballChallenge;
    public Image imgNumGoal1, imgNumGoal2;
    public Sprite[] sprNumGoal;
    public GameScript gameScript;
    public GameObject BALLS, lastball, mahdodeTouch;
    public ShowScore showScore;
    public AchivmenPlay achivmentPlay;
    public Animator plusNumanim, increseCounBall;
    public Text txtNumPlus, txtnumball;
    public CanvasGroup txtNumPlusCanvas;
    /// <summary>
    /// istopN counts the balls already spawned in zone N and is compared with that zone's quota in
    /// InstantiateBall.
    /// </summary>
    public int istop1 = 0, istop2 = 0, istop3 = 0, balls, max_balls;

    public int ballUI, goal, shoot, score, combo, combos, cleans, tricks;
    public int round;
    public float scopez;
    public bool down, end_it, dscore;
    public Sprite[] sprSelectBall;
    public int isRoundFinish;
    public bool isBallGoal;
    private int RandomBall;
    public bool isFinishTime;
    public AudioClip[] audioClipClean;
    public AudioSource audioSourceClean;
    public AudioClip[] audioClipNumGoal;
    public AudioSource audioSourceNumGoal;
    public AudioClip endOfRoundSound;
    public AudioSource audioSourceEndStart;
    /// <summary>
    /// Score sets these flags so that showSprite stays silent on the streak sound for clean or
    /// amazing shots.
    /// </summary>
    bool cleanShotAudio = false;
    bool isAmazingAudio = false;
    void Start()
    {
        PlayerPrefs.SetInt("scoreonline", 0);
    }
    void FixedUpdate()
    {
        if (isFinishTime)
        {
            isFinishTime = false;
            finishTime();
        }
        // The cooldown only runs after a release sets down. When it reaches zero a ball is spawned
        // and cooldown goes back to ball_cooldown, and because newBall clears down it then waits
        // for the next release.
        if (down && cooldown > 0)
        {
            cooldown -= Time.fixedDeltaTime;
        }
        else if (cooldown <= 0)
        {
            // A value of 1 in the inHelpScene pref sends spawning to newBallHelp instead of
            // newBall.
            if (PlayerPrefs.GetInt("inHelpScene") == 1)
            {
                newBallHelp();
            }
            else
                newBall();
            cooldown = ball_cooldown;
        }
        if (clean_countdown > 0)
        {
            clean_countdown -= Time.fixedDeltaTime;
        }
        else
        { // Hide sprite
            cleansprite.SetActive(false);
        }
        if (numGoal_countdown > 0)
        {
            numGoal_countdown -= Time.fixedDeltaTime;
        }
        else
        { // Hide sprite
            goNumGoal.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Scales a time bonus by 2000/33 into the units of showScore.deltaTime: 15 gives about 909.1,
    /// and the cap of 40 used in Score gives about 2424.2.
    /// </summary>
    public float calcuteTime(float mytime)
    {
        float time = ((mytime * 2000) / 33f);
        return time;
    }
    public void startScoreScript()
    {
        // timeing is read here before the fresh-start branch refreshes it, so this check sees the
        // value left by the previous start.
        if (timeing && PlayerPrefs.GetInt("achivment13", 0) >= 10)
        {
            achivmentPlay.EarnAchivment(13);
        }
        // Resuming an untimed round reloads the ball count from gameScript and zeroes the zone
        // counters so that spawning can fill the quotas again.
        if (resumgame && !timeing)
        {
            balls = gameScript.balls;
            end_it = false;
            resumgame = false;
            istop1 = 0;
            istop2 = 0;
            istop3 = 0;
        }
        else if (resumgame && timeing)
        {
            // Resuming a timed round adds 15 units (about 909.1) to the clock, restarts it and
            // clears endtime1 so that newBall stops ending the round.
            showScore.deltaTime += calcuteTime(15f);
            end_it = false;
            showScore.startchorno();
            gameScript.endtime1 = false;
            resumgame = false;
            istop1 = 0;
            istop2 = 0;
            istop3 = 0;
        }
        else
        {
            // A fresh start copies combo, balls, round, max_balls and the timed flag from
            // gameScript; the zone counters are left untouched here.
            combo = gameScript.combo;
            balls = gameScript.balls;
            round = gameScript.round;
            max_balls = gameScript.max_balls;
            timeing = gameScript.Timeing;
        }
        showScore.enabled = true;
        newBall();
        UpdateScore();
    }

    /// <summary>
    /// Clears down so the cooldown waits for the next release. It then sets end_it and stops if the
    /// shot limit is reached, the stored ball count is 0 or gameScript.endtime1 is set.
    /// </summary>
    public void newBall()
    {

        down = false;
        if (shoot >= limit || PlayerPrefs.GetInt("balls", 0) == 0)
        {
            end_it = true;
            return;
        }
        else
        {
            end_it = false;
        }

        if (gameScript.endtime1)
        {
            end_it = true;
            return;
        }
        else
        {
            end_it = false;
        }

        // Zone quotas as a share of ten balls: darsad values 30, 40 and 30 give quotas of 3, 4 and
        // 3.
        float top1 = (10 * darsad1[round - 1] / 100f);
        float top2 = (10 * darsad2[round - 1] / 100f);
        float top3 = (10 * darsad3[round - 1] / 100f);
        if (shoot == limit)
        {
            Destroy(GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shadow);
            Destroy(BALLS);
            end_it = true;
            return;
        }

        if (gameScript.endtime1)
        {
            Destroy(GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shadow);
            Destroy(BALLS);
            end_it = true;
            return;
        }
        RandomBall = UnityEngine.Random.Range(0, 4000) % 4;

        // The numBall pref is 1-based and defaults to 1, which means index 0. The template's
        // sprite is changed before cloning so that the clone carries it.
        basketball.GetComponent<SpriteRenderer>().sprite = sprSelectBall[PlayerPrefs.GetInt("numBall", 1) - 1];
        InstantiateBall(top1, top2, top3);
        // Keeps the new ball's x for the position factor in Score.
        if (BALLS != null)
            distancex = BALLS.transform.position.x;
        if (goal == 1)
            UpdateScore();

    }

    /// <summary>
    /// Runs the same end checks as newBall, but always uses the first ball sprite and hands
    /// spawning to gameScript.core.InstantiateBall. BALLS is only read here, so distancex follows
    /// whatever BALLS holds at that moment.
    /// </summary>
    public void newBallHelp()
    {

        down = false;
        if (shoot >= limit || PlayerPrefs.GetInt("balls", 0) == 0)
        {
            end_it = true;
            return;
        }
        else
        {
            end_it = false;
        }

        if (gameScript.endtime1)
        {
            end_it = true;
            return;
        }
        else
        {
            end_it = false;
        }

        float top1 = (10 * darsad1[round - 1] / 100f);
        float top2 = (10 * darsad2[round - 1] / 100f);
        float top3 = (10 * darsad3[round - 1] / 100f);
        if (shoot == limit)
        {
            Destroy(GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shadow);
            Destroy(BALLS);
            end_it = true;
            return;
        }

        if (gameScript.endtime1)
        {
            Destroy(GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shadow);
            Destroy(BALLS);
            end_it = true;
            return;
        }
        basketball.GetComponent<SpriteRenderer>().sprite = sprSelectBall[0];
        gameScript.core.InstantiateBall();
        if (BALLS != null)
            distancex = BALLS.transform.position.x;
        if (goal == 1)
            UpdateScore();

    }
    /// <summary>
    /// Draws rand from 0 to 9 and maps it to a zone by cumulative quota: with quotas 3, 4 and 3,
    /// rand 0–3 gives zone 1, 4–7 zone 2 and 8–9 zone 3. If the drawn zone has used up its quota,
    /// the method calls itself to draw again. Draws above the quota sum fall to the last branch.
    /// </summary>
    void InstantiateBall(float top1, float top2, float top3)
    {

        // Reaching round 16 or round 21 earns achievement 24 or 28.
        if (round == 16)
            achivmentPlay.EarnAchivment(24);
        if (round == 21)
            achivmentPlay.EarnAchivment(28);

        // Achievements 25 and 32 are earned when the achivment25 pref holds exactly 11 or exactly
        // 100.
        if (PlayerPrefs.GetInt("achivment25", 0) == 11)
            achivmentPlay.EarnAchivment(25);

        if (PlayerPrefs.GetInt("achivment25", 0) == 100)
            achivmentPlay.EarnAchivment(32);

        // The integer range excludes 10000000, so % 10 yields 0 to 9.
        int rand = UnityEngine.Random.Range(0, 10000000) % 10;
        if (rand <= top1)
        {
            // A quota of 3.0 lets istop1 take the values 0, 1 and 2 through this test, which gives
            // three balls in zone 1.
            if (istop1 < top1)
            {
                BALLS = Instantiate(basketball, new Vector3(UnityEngine.Random.Range(scopex[0], scopex[1]), UnityEngine.Random.Range(scopey[0], scopey[1]), scopez), Quaternion.identity);
                istop1++;
            }
            else
            {
                InstantiateBall(top1, top2, top3);
            }
        }
        else if (rand <= top1 + top2 && rand > top1)
        {
            if (istop2 < top2)
            {
                BALLS = Instantiate(basketball, new Vector3(UnityEngine.Random.Range(scopex[1], scopex[2]), UnityEngine.Random.Range(scopey[0], scopey[1]), scopez), Quaternion.identity);
                istop2++;
            }
            else
            {
                InstantiateBall(top1, top2, top3);
            }
        }
        else if (rand > top1 + top2 && rand <= top1 + top2 + top3)
        {
            if (istop3 < top3)
            {
                BALLS = Instantiate(basketball, new Vector3(UnityEngine.Random.Range(scopex[2], scopex[3]), UnityEngine.Random.Range(scopey[0], scopey[1]), scopez), Quaternion.identity);
                istop3++;
            }
            else
            {
                InstantiateBall(top1, top2, top3);
            }
        }
        else
        {

            // Used when the quotas sum to less than 9. With quotas 2, 3 and 2, rand 8 gives 8 % 3
            // = 2, which is zone 3, and rand 9 gives zone 1. No zone counter is incremented here.
            BALLS = Instantiate(basketball, new Vector3(UnityEngine.Random.Range(scopex[rand % 3], scopex[rand % 3 + 1]), UnityEngine.Random.Range(scopey[0], scopey[1]), scopez), Quaternion.identity);
        }


    }

    /// <summary>
    /// Called on each release. It shows accuracy as goals over ten balls per round so far: goal 7
    /// in round 2 gives 7*100/20 = 35 %.
    /// </summary>
    public void Shot()
    {
        shoot++;
        gameScript.txtaccuracy.text = Fa.faConvert((goal * 100f / (10 * round)).ToString("00") + " %");
        WastedBall();
    }
    /// <summary>
    /// Sets down so that FixedUpdate spawns the next ball after ball_cooldown. In untimed mode each
    /// release takes one ball from the "balls" pref.
    /// </summary>
    public void WastedBall()
    {
        down = true;
        if (!timeing)
        {
            PlayerPrefs.SetInt("balls", PlayerPrefs.GetInt("balls", 0) - 1);
        }
        showScore.setBall();
        cooldown = ball_cooldown;
    }

    /// <summary>
    /// Ends a streak: the achivment4 pref counts consecutive baskets for achievements 4 and 6 and
    /// is zeroed together with combo and NumGoal.
    /// </summary>
    public void breakCombo()
    {
        PlayerPrefs.SetInt("achivment4", 0);
        combo = 0;
        NumGoal = 0;
        UpdateScore();
    }


    /// <summary>
    /// Handles one basket: it shows the streak, checks achievements, gives back balls in untimed
    /// mode or clock time in timed mode, adds points and updates records. dscore doubles both the
    /// refund and the position term of the points.
    /// </summary>
    public void Score(bool clean, bool back_wall, bool isAmazing)
    {
        cleanShotAudio = clean;
        isAmazingAudio = isAmazing;
        NumGoal++;
        // The accuracy that Shot wrote on release is written again with this basket counted.
        gameScript.txtaccuracy.text = Fa.faConvert((goal * 100f / (10 * round)).ToString("00") + " %");
        // The streak counter appears from the second basket on. Below 10, imgNumGoal2 shows one
        // digit; from 10 up, imgNumGoal1 shows the ones and imgNumGoal2 the tens, so 14 shows 1
        // and 4. sprNumGoal needs ten digit sprites.
        if (NumGoal > 1)
        {
            if (NumGoal < 10)
            {
                imgNumGoal2.sprite = sprNumGoal[NumGoal % 10];
                imgNumGoal1.gameObject.SetActive(false);
            }
            else
            {
                imgNumGoal1.gameObject.SetActive(true);
                imgNumGoal1.sprite = sprNumGoal[NumGoal % 10];
                imgNumGoal2.sprite = sprNumGoal[NumGoal / 10 % 10];
            }
            showSprite("numgoal");
        }
        // Timed-mode achievements compare showScore.timeTimer with fixed thresholds.
        if (timeing)
        {
            if (NumGoal == 8 && showScore.timeTimer < 2000)
            {
                achivmentPlay.EarnAchivment(5);
            }
            // achivment7 counts clean baskets made while timeTimer is under 3000, and achievement
            // 7 is earned when that count is 3.
            if (showScore.timeTimer < 3000 && clean)
            {
                PlayerPrefs.SetInt("achivment7", PlayerPrefs.GetInt("achivment7", 0) + 1);
                PlayerPrefs.Save();
            }
            if (PlayerPrefs.GetInt("achivment7", 0) == 3)
            {
                achivmentPlay.EarnAchivment(7);
            }
            if (NumGoal == 15 && showScore.timeTimer < 4000)
            {
                achivmentPlay.EarnAchivment(12);
            }

            if (round == 3 && showScore.timeTimer < 6000)
            {
                achivmentPlay.EarnAchivment(15);
            }

            if (round == 10 && showScore.timeTimer < 30000)
            {
                achivmentPlay.EarnAchivment(21);
            }
        }
        PlayerPrefs.SetInt("achivment4", PlayerPrefs.GetInt("achivment4", 0) + 1);

        // Rounds 2, 5 and 8 earn achievements 14, 19 and 23, but only while the achivment14 pref
        // is still 0.
        if (round == 2 && PlayerPrefs.GetInt("achivment14", 0) == 0)
        {
            achivmentPlay.EarnAchivment(14);
        }
        if (round == 5 && PlayerPrefs.GetInt("achivment14", 0) == 0)
        {
            achivmentPlay.EarnAchivment(19);
        }
        if (round == 8 && PlayerPrefs.GetInt("achivment14", 0) == 0)
        {
            achivmentPlay.EarnAchivment(23);
        }
        // These lifetime counters persist in PlayerPrefs. Each equality test fires when its count
        // lands exactly on the threshold, such as 100 baskets for achievement 11.
        PlayerPrefs.SetInt("achivment11", PlayerPrefs.GetInt("achivment11", 0) + 1);
        if (PlayerPrefs.GetInt("achivment11", 0) == 100)
        {
            achivmentPlay.EarnAchivment(11);
        }
        if (PlayerPrefs.GetInt("achivment4", 0) == 5)
        {
            achivmentPlay.EarnAchivment(4);
        }
        if (PlayerPrefs.GetInt("achivment4", 0) == 8)
        {
            achivmentPlay.EarnAchivment(6);
        }
        if (NumGoal == 15)
        {
            achivmentPlay.EarnAchivment(16);
        }
        if (NumGoal == 20)
        {
            achivmentPlay.EarnAchivment(22);
        }
        if (NumGoal == 60)
        {
            achivmentPlay.EarnAchivment(33);
        }

        PlayerPrefs.SetInt("achivment2", PlayerPrefs.GetInt("achivment2", 0) + 1);
        if (clean)
        {
            PlayerPrefs.SetInt("achivment1", PlayerPrefs.GetInt("achivment1", 0) + 1);
            PlayerPrefs.SetInt("achivment9", PlayerPrefs.GetInt("achivment9", 0) + 1);
        }
        if (PlayerPrefs.GetInt("achivment2", 0) == 20)
        {
            achivmentPlay.EarnAchivment(2);
        }
        if (PlayerPrefs.GetInt("achivment2", 0) == 1000)
        {
            achivmentPlay.EarnAchivment(30);
        }
        if (PlayerPrefs.GetInt("achivment9", 0) == 10)
        {
            achivmentPlay.EarnAchivment(9);
        }
        if (PlayerPrefs.GetInt("achivment9", 0) == 50)
        {
            achivmentPlay.EarnAchivment(31);
        }
        if (PlayerPrefs.GetInt("achivment1", 0) == 3)
        {
            achivmentPlay.EarnAchivment(1);
        }

        // Stores the best streak ever reached.
        if (PlayerPrefs.GetInt("numgoal", 0) < NumGoal)
        {
            PlayerPrefs.SetInt("numgoal", NumGoal);
        }

        // With dscore, a clean basket gives +4 balls or twice timecleangoal, and a plain one gives
        // +2 or twice timegoal. Without dscore these amounts are halved.
        if (dscore)
        {
            if (clean)
            {
                showSprite("clean");
                if (timeing)
                {
                    showScore.stopChorno();
                    // Keeps deltaTime at or below calcuteTime(40) ≈ 2424.2. For example, deltaTime
                    // 2300 plus timecleangoal 3 doubled (about 363.6) would overshoot, so
                    // deltaTime is set to 2424.2. The clock is stopped while it changes and
                    // restarted after.
                    if (showScore.deltaTime + calcuteTime(timecleangoal[round - 1] * 2f) < calcuteTime(40f))
                    {
                        showScore.deltaTime += calcuteTime(timecleangoal[round - 1] * 2f);
                    }
                    else
                    {
                        showScore.deltaTime = calcuteTime(40f);
                    }
                    showScore.startchorno();
                }
                else
                {
                    txtNumPlus.text = " +4";
                    // plusAnimIE raises the "balls" pref before its first yield, so the refund is
                    // already stored when the max_balls check below runs.
                    StartCoroutine(plusAnimIE(4));
                }
                // The position factor runs from 0.7 at scopex[0] to 1.0 at scopex[3]. Only that
                // factor times a min1–max1 draw is doubled; the streak term, the clean bonus and
                // the scoreBall pref are added to it, and the sum is truncated. For example, with
                // scopex -6 to 6 and distancex 0 the factor is 0.85; a draw of 100 gives 85,
                // doubled to 170; streak 3 × 20 adds 60 and a clean draw of 50 brings it to 280
                // plus scoreBall.
                score += (int)((2) * (((distancex + scopex[0] * (-1)) / ((scopex[3] - scopex[0]) / 0.3) + 0.7) * UnityEngine.Random.Range(min1[round - 1], max1[round - 1])) + NumGoal * UnityEngine.Random.Range(min2[round - 1], max2[round - 1])
                    + UnityEngine.Random.Range(min3[round - 1], max3[round - 1]) + PlayerPrefs.GetInt("scoreBall", 0));
            }
            else
            {
                if (timeing)
                {
                    showScore.stopChorno();
                    if (showScore.deltaTime + calcuteTime(timegoal[round - 1] * 2f) < calcuteTime(40f))
                    {
                        showScore.deltaTime += calcuteTime(timegoal[round - 1] * 2f);
                    }
                    else
                    {
                        showScore.deltaTime = calcuteTime(40f);
                    }
                    showScore.startchorno();
                }
                else
                {
                    txtNumPlus.text = " +2";
                    StartCoroutine(plusAnimIE(2));
                }
                // Same sum as the clean case above, without the min3–max3 clean bonus.
                score += (int)((2) * (((distancex + scopex[0] * (-1)) / ((scopex[3] - scopex[0]) / 0.3) + 0.7) * UnityEngine.Random.Range(min1[round - 1], max1[round - 1])) + NumGoal * UnityEngine.Random.Range(min2[round - 1], max2[round - 1])
                    + PlayerPrefs.GetInt("scoreBall", 0));
            }
        }
        else
        {

            if (clean)
            {

                showSprite("clean");
                if (timeing)
                {
                    showScore.stopChorno();
                    if (showScore.deltaTime + calcuteTime(timecleangoal[round - 1]) < calcuteTime(40f))
                    {
                        showScore.deltaTime += calcuteTime(timecleangoal[round - 1]);
                    }
                    else
                    {
                        showScore.deltaTime = calcuteTime(40f);
                    }
                    showScore.startchorno();
                }
                else
                {
                    txtNumPlus.text = " +2";
                    StartCoroutine(plusAnimIE(2));
                }
                // Nothing is doubled here, and the int cast applies only to the position term; the
                // other terms are already ints.
                score += (int)(((distancex + scopex[0] * (-1)) / ((scopex[3] - scopex[0]) / 0.3) + 0.7) * UnityEngine.Random.Range(min1[round - 1], max1[round - 1])) + NumGoal * UnityEngine.Random.Range(min2[round - 1], max2[round - 1])
                    + UnityEngine.Random.Range(min3[round - 1], max3[round - 1]) + PlayerPrefs.GetInt("scoreBall", 0);
            }
            else
            {

                if (timeing)
                {
                    showScore.stopChorno();
                    if (showScore.deltaTime + calcuteTime(timegoal[round - 1]) < calcuteTime(40f))
                    {
                        showScore.deltaTime += calcuteTime(timegoal[round - 1]);
                    }
                    else
                    {
                        showScore.deltaTime = calcuteTime(40f);
                    }
                    showScore.startchorno();
                }
                else
                {
                    txtNumPlus.text = " +1";
                    StartCoroutine(plusAnimIE(1));
                }
                score += (int)(((distancex + scopex[0] * (-1)) / ((scopex[3] - scopex[0]) / 0.3) + 0.7) * UnityEngine.Random.Range(min1[round - 1], max1[round - 1])) + NumGoal * UnityEngine.Random.Range(min2[round - 1], max2[round - 1])
                    + PlayerPrefs.GetInt("scoreBall", 0);
            }
        }
        PlayerPrefs.Save();
        // Score-threshold achievements are checked after points are added, so a single basket can
        // cross several thresholds at once.
        if (round < 5 && score >= 40000)
        {
            achivmentPlay.EarnAchivment(10);
        }
        if (score >= 100000)
        {
            achivmentPlay.EarnAchivment(20);
        }
        if (score >= 200000)
        {
            achivmentPlay.EarnAchivment(27);
        }
        // Keeps the best score for each mode in totalTime or totalRecord. Achievement 29 compares
        // this score plus the stored best against 500000.
        if (timeing)
        {
            if (score + PlayerPrefs.GetInt("totalTime", 0) >= 500000)
                achivmentPlay.EarnAchivment(29);
            if (score > PlayerPrefs.GetInt("totalTime", 0))
            {
                PlayerPrefs.SetInt("totalTime", score);
            }
        }
        else
        {
            if (score + PlayerPrefs.GetInt("totalRecord", 0) >= 500000)
                achivmentPlay.EarnAchivment(29);
            if (score > PlayerPrefs.GetInt("totalRecord", 0))
            {
                PlayerPrefs.SetInt("totalRecord", score);
            }
        }

        // After a refund, a ball count above max_balls is set to 10.
        if (PlayerPrefs.GetInt("balls", 0) > max_balls)
            PlayerPrefs.SetInt("balls", 10);
        if (showScore.deltaTime > calcuteTime(40f))
            showScore.deltaTime = calcuteTime(40f);
        // combo counts baskets and is later passed to gameScript.FinishRound.
        combo++;
        UpdateScore();

        gameScript.txtscoremenu.text = Fa.faConvert(score.ToString());

    }

    /// <summary>
    /// Runs as a coroutine so that its waits do not hold up the caller.
    /// </summary>
    public void DestroyedBall(GameObject gBall)
    {
        StartCoroutine(DestroydBall(gBall));
    }
    /// <summary>
    /// Waits 0.1 s, then removes the remaining ball and the shadow reached through the object named
    /// "Ball(Clone)".
    /// </summary>
    IEnumerator FinishBall()
    {
        yield return new WaitForSeconds(0.1f);
        if (BALLS != null)
        {
            Destroy(GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shadow);
            Destroy(BALLS);
        }
    }
    /// <summary>
    /// With no balls left, it removes the last ball. Otherwise, if the destroyed ball is lastball
    /// and it scored, it waits 2 s and spawns a ball unless one already exists; destroyed Unity
    /// objects compare equal to null. The ball count is checked again after any wait, and the round
    /// ends through FinishRound once it is 0.
    /// </summary>
    IEnumerator DestroydBall(GameObject gBall)
    {
        if (PlayerPrefs.GetInt("balls") == 0) {
            StartCoroutine(FinishBall());
        }
        else if (gBall == lastball && isBallGoal == true)
        {
            yield return new WaitForSeconds(2f);
            if (BALLS == null)
                newBall();
        }
        if (PlayerPrefs.GetInt("balls") == 0)
        {
            showScore.enabled = false;
            gameScript.FinishRound(score, combo, PlayerPrefs.GetInt("balls"));

        } 
    }
    public void Finish10Shoot()
    {
        StartCoroutine(Finish10ShootIE());
    }
    /// <summary>
    /// Plays the end sound at once when shoot is 10, and opens the finish panel 2 s later only if
    /// shoot is still 10.
    /// </summary>
    IEnumerator Finish10ShootIE()
    {
        if (shoot == 10)
        {
            audioSourceEndStart.clip = endOfRoundSound;
            audioSourceEndStart.Play();
        }
        yield return new WaitForSeconds(2f);

        if (shoot == 10)
        {
            showScore.enabled = false;
            gameScript.finishRoundPanelOpen();
        }
    }
    /// <summary>
    /// Runs from FixedUpdate when isFinishTime is set, and ends the round only if
    /// gameScript.endtime1 is already true.
    /// </summary>
    public void finishTime()
    {

        if (gameScript.endtime1)
        {
            showScore.enabled = false;
            gameScript.FinishRound(score, combo, PlayerPrefs.GetInt("balls"));
        }
    }

    void showSprite(string sprite_name)
    {

        switch (sprite_name)
        {
            case "clean":

                // Marks the shot as clean so that the streak branch stays silent on a later call.
                cleanShotAudio = true;
                cleansprite.transform.position = new Vector3(UnityEngine.Random.Range(-4.83f, -3.22f), UnityEngine.Random.Range(2.31f, 3.41f), 0);
                cleansprite.SetActive(true);
                clean_countdown = sprite_countdown;
                // audioClipClean needs at least four clips for this index.
                int rand = UnityEngine.Random.Range(0, 10000000) % 4;
                audioSourceClean.clip = audioClipClean[rand];
                audioSourceClean.Play();
                break;
            case "numgoal":
                goNumGoal.transform.position = new Vector3(UnityEngine.Random.Range(-5.34f, 3.34f), UnityEngine.Random.Range(-5.36f, -0.41f), 0);
                goNumGoal.gameObject.SetActive(true);
                numGoal_countdown = sprite_countdown;
                // rand1 from 0 to 7 picks a streak clip, so audioClipNumGoal needs eight clips.
                int rand1 = UnityEngine.Random.Range(0, 10000000) % 8;


                // Score sets both flags before calling here, so the streak sound plays only for
                // plain baskets. Clips 5–7 play when NumGoal is a multiple of 3 and clips 0–4 when
                // it is even: NumGoal 6 plays either kind, NumGoal 5 plays none.
                if (cleanShotAudio == false && isAmazingAudio == false)
                {
                    audioSourceNumGoal.clip = audioClipNumGoal[rand1];
                    if (rand1 > 4)
                    {

                        if (NumGoal % 3 == 0)
                        {
                            audioSourceNumGoal.Play();

                        }

                    }
                    else
                    {
                        if (NumGoal % 2 == 0)
                        {
                            audioSourceNumGoal.Play();
                        }
                    }

                }

                break;

        }

    }

    /// <summary>
    /// Sends the stored ball count, goals, round, score, records and coins to showScore.
    /// </summary>
    public void UpdateScore()
    {
        showScore.Set(PlayerPrefs.GetInt("balls", 0), goal, gameScript.round, score, gameScript.timerecord, gameScript.record, gameScript.coin);
    }
    IEnumerator plusAnimIE(int ball)
    {
        // The pref changes at once, capped at 10; the counter shows the stored count only after
        // the 1.5 s delay, so refunds that overlap still show the true count.
        ballUI = PlayerPrefs.GetInt("balls", 0);
        PlayerPrefs.SetInt("balls", PlayerPrefs.GetInt("balls", 0) + ball);
        if (PlayerPrefs.GetInt("balls", 0) > 10)
            PlayerPrefs.SetInt("balls", 10);
        txtNumPlus.gameObject.SetActive(true);
        txtNumPlusCanvas.alpha = 1;
        yield return new WaitForSeconds(1.5f);
        plusNumanim.Play("PlusBallanim");
        increseCounBall.Play("IncreseCounBallanim");
        ballUI = PlayerPrefs.GetInt("balls", 0);
        txtnumball.text = ballUI.ToString();
        // The ball counter turns red at 3 or fewer balls.
        if (PlayerPrefs.GetInt("balls", 0) <= 3)
        {
            txtnumball.color = Color.red;
        }
        else
        {
            txtnumball.color = Color.black;
        }
        // One second later the "+N" text is hidden and both animators go back to their idle
        // states.
        yield return new WaitForSeconds(1);
        txtNumPlus.gameObject.SetActive(false);
        plusNumanim.Play("IdlePlusBallanim");
        increseCounBall.Play("IdleIncreseCounBallanim");


    }
    public void ContinueInPauseMenu()
    {
        // Expects BALLS to hold the current ball. Time runs again after ActiveBtn's pause.
        Time.timeScale = 1;
        BALLS.gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides the current ball during a pause; ContinueInPauseMenu shows it again. BALLS must not be
    /// null here.
    /// </summary>
    public void PauseInPauseMenu()
    {
        BALLS.gameObject.SetActive(false);
    }
}
