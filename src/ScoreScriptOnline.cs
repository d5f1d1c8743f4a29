/*
 * Runs this player's side of an online shooting match and its end-of-match result screen.
 * FixedUpdate spawns a new ball about a second after each Shot, and Score turns each goal into
 * points from the ball's spawn x, the current streak and a clean bonus. Each frame, Update
 * compares both players' shown texts to light the leader's gold images, and once fTimePlayer
 * reaches 0 it writes the cup and coin results. The PlayerPrefs key "setcup" gates the reward:
 * Start sets it to 0, the first end frame moves it to 1 and pays out unless the opponent leads,
 * and the button block then moves it to 2 and unlocks the menu buttons. When "robat" is 1,
 * coroutines simulate the opponent's score, shots and goals and end the match themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shares its text and image references with the MatchScript found in Start, so both scripts write
/// to the same opponent and result widgets; Update reads those texts back to decide who leads.
/// </summary>
public class ScoreScriptOnline : MonoBehaviour
{

    public Image imgScoreMe, imgAccMe, imgNumMe, imgCupMe, imgCoinMe, imgScorePlayer, imgAccPlayer,
        imgNumPlayer, imgCupPlayer, imgCoinPlayer,
        imgGoldScoreMe, imgGoldAccMe, imgGoldNumMe, imgGoldCupMe, imgGoldCoinMe, imgGoldScorePlayer, imgGoldAccPlayer,
        imgGoldNumPlayer, imgGoldCupPlayer, imgGoldCoinPlayer,
        imgNumGoal1, imgNumGoal2, imgLeave;


    /// <summary>
    /// Digit sprites indexed 0 to 9, used by Score to draw the streak count.
    /// </summary>
    public Sprite[] sprNumGoal;

    /// <summary>
    /// Ball skins picked by the 1-based "numBall" pref, so a stored 1 selects index 0.
    /// </summary>
    public Sprite[] sprSelectBall;

    public Text txtNumMe, txtScoreMe, txtAccuracy, 
        txtScorePlayer, txtNumPlayer, txtAccPlayer, txtScorePlayerCore,
        txtCupMe, txtCupPlayer, txtCoinMe, txtCoinPlayer, txtUserMe, txtUserPlayer,txtUserMeEnd,txtUserPlayerEnd,txtScoreOn;

    public GameScriptOnline gameScriptOnline;
    public ShowScoreOnline showScoreOnline;
    public ScoreScriptOnline scoreScriptOnline;

    public GameObject myBall, ballBasket, spriteClean, spriteNumGoal, mahdodeTouch,raysMe,raysPlayer;
    /// <summary>
    /// Seconds: timeBallCoolDown is the wait from a shot to the next ball, timeCoolDown the running
    /// countdown, and timeSprite how long the clean and streak popups stay up.
    /// </summary>
    float timeBallCoolDown = 1, timeCoolDown = 1, timeSprite = 2;
    float timeCleanSprite, timeNumGoalSprite;
    public Button btnMainMenu, btnRanking, btnReload;
    /// <summary>
    /// NumGoal is the current run of consecutive goals, reset by breakCombo; shootNumber counts
    /// throws; goal feeds the accuracy percentage and UpdateScore.
    /// </summary>
    public int goal, shootNumber, score, round, NumGoal;

    /// <summary>
    /// Two-element [min, max] ranges for the random spawn position of each new ball; scopeZ is the
    /// fixed depth.
    /// </summary>
    public float[] scopeX;
    public float[] scopeY;
    public float scopeZ;
    /// <summary>
    /// x of the current ball at spawn, added to the points of the goal that follows.
    /// </summary>
    float distanceX;
    /// <summary>
    /// isDown is set by Shot to start the respawn countdown; isFinishTime makes FixedUpdate compute
    /// accuracy and call finishTime on each step.
    /// </summary>
    public bool isDown, isEndGame,isFinishTime;



    public AudioClip[] audioClipClean;
    public AudioSource audioSourceClean;
    public AudioClip[] audioClipNumGoal;
    public AudioSource audioSourceNumGoal;

    public MatchScript matchScript;

    /// <summary>
    /// Match state read by Update: 6000 while playing, 0 once the match has ended, and 100000
    /// selects a separate result branch; it is compared with ==, so it must be exactly 0 or 100000
    /// to reach those branches.
    /// </summary>
    public float fTimePlayer;
    /// <summary>
    /// Simulated opponent's shots, score and goals, advanced by the bot coroutines and copied into
    /// the opponent texts by Update.
    /// </summary>
    int numberRobat,scoreRobat,goalRobat;
    /// <summary>
    /// Set by Score for the current shot; a clean or amazing shot silences the streak sound in
    /// showSprite.
    /// </summary>
    bool cleanShotAudio,isAmazingAudio;

    /// <summary>
    /// Highlight colour for the winner's name on the end screen, filled in Start.
    /// </summary>
    Color myc=new Color();
    /// <summary>
    /// Prepares a fresh match: it resets the reward gate, sets fTimePlayer to its running value,
    /// hides the leave marker, hands the UI widgets to MatchScript and, in bot mode, starts the
    /// coroutine that drives the bot.
    /// </summary>
    void Start()
    {

        try
        {

            ColorUtility.TryParseHtmlString("#246A14FF", out myc);
            // Any value other than 0 and 100000 keeps Update out of the end-of-match branches.
            fTimePlayer = 6000;
            imgLeave.gameObject.SetActive(false);
            //انتخاب کسب جام

            PlayerPrefs.SetInt("setcup", 0);

            // GameObject.Find returns null when no object has this name, and GetComponent on it
            // then throws, which the catch rethrows, so that scene object must exist before Start
            // runs.
            matchScript = GameObject.Find("BacktoryInitializeBehaviour").GetComponent<MatchScript>();



            txtScorePlayerCore.text = "0";
            // اطلاعات کمی مثل امتاز گوپ جام و غیره را به سمت سرور می فرستد
            matchScript.scoreScriptOnline = scoreScriptOnline;
            // From here MatchScript writes opponent values into these same widgets, and Update
            // compares them against this player's.
            matchScript.txtAccPlayer = txtAccPlayer;
            matchScript.txtCupMe = txtCupMe;
            matchScript.txtCupPlayer = txtCupPlayer;
            matchScript.txtNumPlayer = txtNumPlayer;
            matchScript.txtScorePlayer = txtScorePlayer;
            matchScript.imgAccMe = imgAccMe;
            matchScript.imgAccPlayer = imgAccPlayer;
            matchScript.imgCupMe = imgCupMe;
            matchScript.imgCupPlayer = imgCupPlayer;
            matchScript.imgGoldAccMe = imgGoldAccMe;
            matchScript.imgGoldAccPlayer = imgGoldAccPlayer;
            matchScript.imgGoldCupMe = imgGoldCupMe;
            matchScript.imgGoldCupPlayer = imgGoldCupPlayer;
            matchScript.imgGoldNumMe = imgGoldNumMe;
            matchScript.imgGoldNumPlayer = imgGoldNumPlayer;
            matchScript.imgGoldScoreMe = imgGoldScoreMe;
            matchScript.imgGoldScorePlayer = imgGoldScorePlayer;
            matchScript.imgNumMe = imgNumMe;
            matchScript.imgNumPlayer = imgNumPlayer;
            matchScript.imgScoreMe = imgScoreMe;
            matchScript.imgScorePlayer = imgScorePlayer;
            matchScript.txtScorePlayerCore = txtScorePlayerCore;
            matchScript.txtUserMe = txtUserMe;
            matchScript.txtUserMeEnd = txtUserMeEnd;
            matchScript.txtUserPlayer = txtUserPlayer;
            matchScript.txtUserPlayerEnd = txtUserPlayerEnd;
            matchScript.imgLeave=imgLeave;
            // A "robatresult" of 1 starts the bot that catches up with the player; any other value
            // starts the bot that scores only while the player leads.
            if (PlayerPrefs.GetInt("robat", 0) == 1)
            {
                if (PlayerPrefs.GetInt("robatresult", 0) == 1)//اگر کاربر عقب باشد
                {
                  StartCoroutine(IEwinRobat());
                }
                else
                {
                   StartCoroutine(IEloseRobat());
                }
            }

        }
        catch
        {
            throw;
        }
    }

    //هنگامی که از بازی برگشتیم به صفحه اصلی یه سری آمار یه سری آمار بی معنی در صفحه اصلی بازی بروز می شوند
    void OnApplicationPause(bool pauseStatus)
    {
        // On pause the match is reported as ended, this player's score is zeroed, and the opponent
        // gets a random score of 2000–13999 (a bot keeps it as its own, which Update shows). With
        // fTimePlayer at 0, Update then takes the branch where the opponent is ahead, which
        // records the match as over without giving this player a cup or coin.
        if (pauseStatus)
        {
            matchScript.SendEndScore();
            txtScoreMe.text ="0";
            scoreRobat = UnityEngine.Random.Range(2000, 14000);
            txtScorePlayer.text = scoreRobat.ToString();
            fTimePlayer = 0;
            PlayerPrefs.SetFloat("deltatimeonline",0);
        }   
    }



    /// <summary>
    /// Each frame mirrors bot stats, redraws who leads in accuracy, shots and score, unlocks the
    /// menu buttons once the result is settled, and writes the end-of-match cup and coin figures;
    /// any exception is logged and rethrown.
    /// </summary>
    void Update()
    {
        // The Home or Menu key is handled like the app being paused, and the return skips the
        // comparisons for that frame.
        if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu))
        {
            OnApplicationPause(true);
            return;
        }
        try
        {
            // In bot mode the opponent texts are overwritten every frame from the bot counters, so
            // anything else written to them is replaced.
            if (PlayerPrefs.GetInt("robat", 0) == 1)
            {
                txtScorePlayerCore.text=scoreRobat.ToString();
                txtScorePlayer.text = scoreRobat.ToString();
                txtNumPlayer.text = numberRobat.ToString();

            }

            // At 100000 this player is shown as the winner and, on the first such frame while
            // setcup is 0, receives modelcup and modelwincoin; moving setcup to 1 lets the button
            // block below finish the match in the same frame.
            if (fTimePlayer==100000)//در حالت تساوی به سمت سرور نمی رود
            {
                if (PlayerPrefs.GetInt("setcup", 2) == 0)//فقط برای یک بار می خواهیم فرآیند را انجام دهیم
                {
                    //در حالت تساوی به هر دو کاربر جام داده شود
                    PlayerPrefs.SetInt("setcup", 1);
                    Debug.Log("<<<<SETCUP ftimeplayer100000>>>>"+PlayerPrefs.GetInt("setcup", 0));
                    Debug.Log("coin ++");
                    PlayerPrefs.SetInt("cup", (PlayerPrefs.GetInt("cup", 0) + (PlayerPrefs.GetInt("modelcup", 0))));
                    PlayerPrefs.SetInt("coin", (PlayerPrefs.GetInt("coin", 0) + PlayerPrefs.GetInt("modelwincoin", 0)));

                    PlayerPrefs.Save();

                }

                txtUserMeEnd.color = myc;
                txtUserPlayerEnd.color = Color.red;
                Debug.Log("CUP>>>" + PlayerPrefs.GetInt("modelcup", 0));
                txtCupMe.text = (PlayerPrefs.GetInt("modelcup", 0)).ToString();
                txtCupPlayer.text = "0";


                //نوشتن تعداد جواهر
                txtCoinMe.text = PlayerPrefs.GetInt("modelwincoin", 0).ToString();
                txtCoinPlayer.text = "0";




            }






            // This compares the displayed accuracy strings, not numbers. The "00" format in
            // FixedUpdate pads both to two digits, and the padding here to the width of "100 %",
            // so that string order follows value order, e.g. "007 %" against "045 %" or "100 %".
            if (String.Compare(txtAccPlayer.text.PadLeft(5, '0'), txtAccuracy.text.PadLeft(5, '0')) == 1)
            {
                imgAccMe.gameObject.SetActive(true);
                imgGoldAccMe.gameObject.SetActive(false);
                imgAccPlayer.gameObject.SetActive(false);
                imgGoldAccPlayer.gameObject.SetActive(true);
            }
            else if (String.Compare(txtAccPlayer.text.PadLeft(5, '0'), txtAccuracy.text.PadLeft(5, '0')) == -1)
            {
                imgAccMe.gameObject.SetActive(false);
                imgGoldAccMe.gameObject.SetActive(true);
                imgAccPlayer.gameObject.SetActive(true);
                imgGoldAccPlayer.gameObject.SetActive(false);
            }
            else
            {
                imgAccMe.gameObject.SetActive(true);
                imgGoldAccMe.gameObject.SetActive(false);
                imgAccPlayer.gameObject.SetActive(true);
                imgGoldAccPlayer.gameObject.SetActive(false);
            }





            // Shot counts are parsed as integers, and text that is not a plain integer throws into
            // the outer catch. The gold image marks the side with more shots.
            if (int.Parse(txtNumPlayer.text) > int.Parse(txtNumMe.text))
            {
                imgNumMe.gameObject.SetActive(true);
                imgGoldNumMe.gameObject.SetActive(false);
                imgNumPlayer.gameObject.SetActive(false);
                imgGoldNumPlayer.gameObject.SetActive(true);
            }
            else if (int.Parse(txtNumPlayer.text) < int.Parse(txtNumMe.text))
            {
                imgNumMe.gameObject.SetActive(false);
                imgGoldNumMe.gameObject.SetActive(true);
                imgNumPlayer.gameObject.SetActive(true);
                imgGoldNumPlayer.gameObject.SetActive(false);
            }
            else
            {
                imgNumMe.gameObject.SetActive(true);
                imgGoldNumMe.gameObject.SetActive(false);
                imgNumPlayer.gameObject.SetActive(true);
                imgGoldNumPlayer.gameObject.SetActive(false);

            }

            //فعال شدن کلید حالت بازی بعد از پایان تایم
            try
            {



                // This runs before the score branches, so when fTimePlayer turns 0 the score
                // branch first moves setcup from 0 to 1 and the buttons unlock on the next frame;
                // setting 2 keeps every later frame from paying again.
                if ((fTimePlayer <= 0 && PlayerPrefs.GetInt("setcup", 2) == 1) || fTimePlayer == 100000)//اگر میچ تمام شده است و جام را داده است
                {
                    Debug.Log("<<<<SETCUP>>>>" + PlayerPrefs.GetInt("setcup", 0));
                    btnMainMenu.interactable = true;
                    btnRanking.interactable = true;
                    btnReload.interactable = true;
                    PlayerPrefs.SetInt("setcup", 2);

                }
            }
            catch (Exception e)
            {
                Debug.Log("FLOAT PARSE>>>" + e);
                throw;
            }




            //برابر نمودن خط زیر 
            //امتیاز / جام / جواهر
            if (int.Parse(txtScorePlayer.text) > int.Parse(txtScoreMe.text))//برد
            {
                // Opponent ahead: their side gets the gold images and rays. At match end setcup is
                // only advanced, so this player gains no cup or coin, and the opponent is shown
                // modelcup and modelwincoin.
                raysMe.gameObject.SetActive(false);
                raysPlayer.gameObject.SetActive(true);
                imgScoreMe.gameObject.SetActive(true);
                imgGoldScoreMe.gameObject.SetActive(false);
                imgScorePlayer.gameObject.SetActive(false);
                imgGoldScorePlayer.gameObject.SetActive(true);
                imgCupMe.gameObject.SetActive(true);
                imgGoldCupMe.gameObject.SetActive(false);
                imgCupPlayer.gameObject.SetActive(false);
                imgGoldCupPlayer.gameObject.SetActive(true);
                imgCoinMe.gameObject.SetActive(true);
                imgGoldCoinMe.gameObject.SetActive(false);
                imgCoinPlayer.gameObject.SetActive(false);
                imgGoldCoinPlayer.gameObject.SetActive(true);


                if (fTimePlayer == 0)// توقف بازی و نشان دادن نتیجه پایانی بازی
                {
                    if (PlayerPrefs.GetInt("setcup", 2)==0)//فقط برای یک بار می خواهیم فرآیند را انجام دهیم
                    {
                        PlayerPrefs.SetInt("setcup", 1);
                        Debug.Log("<<<<SETCUP>>>>" + PlayerPrefs.GetInt("setcup", 0));
                    }

                    txtUserMeEnd.color = Color.red;
                    txtUserPlayerEnd.color = myc;
                    Debug.Log("txtUSerPlayerEnd.COlor>>" + myc);

                    txtCupMe.text = "0";
                    txtCupPlayer.text = (PlayerPrefs.GetInt("modelcup", 0)).ToString();

                    txtCoinMe.text = "0";
                    txtCoinPlayer.text = PlayerPrefs.GetInt("modelwincoin", 0).ToString();

                    
                }






            }
            else if (int.Parse(txtScorePlayer.text) < int.Parse(txtScoreMe.text))//باخت
            {
                // This player ahead: at match end, on the first frame while setcup is 0, the
                // stored cup and coin totals grow by modelcup and modelwincoin and are saved. The
                // result labels then show those amounts for this player and 0 for the opponent.
                raysMe.gameObject.SetActive(true);
                raysPlayer.gameObject.SetActive(false);
                imgScoreMe.gameObject.SetActive(false);
                imgGoldScoreMe.gameObject.SetActive(true);
                imgScorePlayer.gameObject.SetActive(true);
                imgGoldScorePlayer.gameObject.SetActive(false);
                imgCupMe.gameObject.SetActive(false);
                imgGoldCupMe.gameObject.SetActive(true);
                imgCupPlayer.gameObject.SetActive(true);
                imgGoldCupPlayer.gameObject.SetActive(false);
                imgCoinMe.gameObject.SetActive(false);
                imgGoldCoinMe.gameObject.SetActive(true);
                imgCoinPlayer.gameObject.SetActive(true);
                imgGoldCoinPlayer.gameObject.SetActive(false);
                if (fTimePlayer == 0)//توقف بازی و نشان دادن نتیجه پایانی بازی
                {
                    if (PlayerPrefs.GetInt("setcup", 2) == 0)//فقط برای یک بار می خواهیم فرآیند را انجام دهیم
                    {
                        PlayerPrefs.SetInt("setcup", 1);
                        Debug.Log("<<<<SETCUP>>>>" + PlayerPrefs.GetInt("setcup", 0));
                        //جام و پول را به کاربر می دهیم
                        Debug.Log("coin ++");
                        PlayerPrefs.SetInt("cup", (PlayerPrefs.GetInt("cup", 0) + (PlayerPrefs.GetInt("modelcup", 0))));
                        PlayerPrefs.SetInt("coin", (PlayerPrefs.GetInt("coin", 0) + PlayerPrefs.GetInt("modelwincoin", 0)));

                        PlayerPrefs.Save();

                    }




                    txtUserMeEnd.color = myc;
                    Debug.Log("txtUserMeEnd.COlor>>" + myc);
                    txtUserPlayerEnd.color = Color.red;

                    txtCupMe.text = (PlayerPrefs.GetInt("modelcup", 0)).ToString();
                    txtCupPlayer.text = "0";

                    txtCoinMe.text = PlayerPrefs.GetInt("modelwincoin", 0).ToString();
                    txtCoinPlayer.text = "0";

                }




            }
            else//تساوی
            {
                // Tie: both sides keep plain images. At match end each side is credited half of
                // modelcup by integer division, so a modelcup of 15 gives 7, and the coin reward
                // comes from the separate modelcoin key rather than modelwincoin.
                raysMe.gameObject.SetActive(true);
                raysPlayer.gameObject.SetActive(true);
                imgScoreMe.gameObject.SetActive(true);
                imgGoldScoreMe.gameObject.SetActive(false);
                imgScorePlayer.gameObject.SetActive(true);
                imgGoldScorePlayer.gameObject.SetActive(false);
                imgCupMe.gameObject.SetActive(true);
                imgGoldCupMe.gameObject.SetActive(false);
                imgCupPlayer.gameObject.SetActive(true);
                imgGoldCupPlayer.gameObject.SetActive(false);
                imgCoinMe.gameObject.SetActive(true);
                imgGoldCoinMe.gameObject.SetActive(false);
                imgCoinPlayer.gameObject.SetActive(true);
                imgGoldCoinPlayer.gameObject.SetActive(false);

                

                if (fTimePlayer == 0)// توقف بازی و نشان دادن نتیجه پایانی بازی
                {
                    if (PlayerPrefs.GetInt("setcup", 2) == 0)//فقط برای یک بار می خواهیم فرآیند را انجام دهیم
                    {
                        PlayerPrefs.SetInt("setcup", 1);
                        Debug.Log("<<<<SETCUP>>>>" + PlayerPrefs.GetInt("setcup", 0));
                        Debug.Log("cup ++");
                        //جام و پول را به کاربر می دهیم
                        PlayerPrefs.SetInt("cup", (PlayerPrefs.GetInt("cup", 0) + (PlayerPrefs.GetInt("modelcup", 0) / 2)));
                        PlayerPrefs.SetInt("coin", (PlayerPrefs.GetInt("coin", 0) + PlayerPrefs.GetInt("modelcoin", 0)));

                        PlayerPrefs.Save();

                    }

                    txtCupMe.text = (PlayerPrefs.GetInt("modelcup", 0) / 2).ToString();
                    txtCupPlayer.text = (PlayerPrefs.GetInt("modelcup", 0) / 2).ToString();

                    txtCoinMe.text = (PlayerPrefs.GetInt("modelcoin", 0)).ToString();
                    txtCoinPlayer.text = (PlayerPrefs.GetInt("modelcoin", 0)).ToString();


                }


            }


            // Sets the same winner labels again after the score branches. By this point the button
            // block has moved setcup to 2, so the award inside does not run a second time in this
            // frame.
            if (fTimePlayer == 100000)//در حالت تساوی به سمت سرور نمی رود
            {
                if (PlayerPrefs.GetInt("setcup", 2) == 0)//فقط برای یک بار می خواهیم فرآیند را انجام دهیم
                {
                    //در حالت تساوی به هر دو کاربر جام داده شود
                    PlayerPrefs.SetInt("setcup", 1);
                    Debug.Log("<<<<SETCUP ftimeplayer100000>>>>" + PlayerPrefs.GetInt("setcup", 0));

                    Debug.Log("coin ++");
                    PlayerPrefs.SetInt("cup", (PlayerPrefs.GetInt("cup", 0) + (PlayerPrefs.GetInt("modelcup", 0))));
                    PlayerPrefs.SetInt("coin", (PlayerPrefs.GetInt("coin", 0) + PlayerPrefs.GetInt("modelwincoin", 0)));

                    PlayerPrefs.Save();

                }

                txtUserMeEnd.color = myc;
                txtUserPlayerEnd.color = Color.red;
                Debug.Log("CUP>>>" + PlayerPrefs.GetInt("modelcup", 0));
                txtCupMe.text = (PlayerPrefs.GetInt("modelcup", 0)).ToString();
                txtCupPlayer.text = "0";

                //نوشتن تعداد جواهر
                txtCoinMe.text = PlayerPrefs.GetInt("modelwincoin", 0).ToString();
                txtCoinPlayer.text = "0";


            }


        }
        catch (Exception e)
        {
            Debug.Log(e);
            throw;
        }

    } 
  /// <summary>
  /// Runs the fixed-step timers: the respawn after a shot, the popup lifetimes and, once
  /// isFinishTime is set, the final accuracy and the finishTime check on every step.
  /// </summary>
  private void FixedUpdate()
  {
        if (isFinishTime)
        {
            if (shootNumber!=0 )
            {
                // Rounded to a whole percent with two digits, so 7 goals in 10 shots gives "70 %"
                // and 1 in 15 gives "07 %", matching the padded comparison in Update.
                txtAccuracy.text =Fa.faConvert((goal * 100f / shootNumber).ToString("00") + " %");
                if (PlayerPrefs.GetInt("robat", 0) == 1)
                {
                    // Bot accuracy uses its own goal and shot counters and is refreshed only when
                    // this player has taken a shot.
                    txtAccPlayer.text =Fa.faConvert((goalRobat * 100f / numberRobat).ToString("00") + " %");
                }
            }
            else
            {
                txtAccuracy.text = "0 %";
            }
            finishTime();
        }
        // After Shot sets isDown, the countdown runs down from timeBallCoolDown, and the first
        // step at or below 0 spawns a new ball unless time is up; with a 0.02 s fixed step that is
        // about 50 steps after a shot.
        if (isDown && timeCoolDown > 0)
        {
            timeCoolDown -= Time.fixedDeltaTime;
        }
        else if (timeCoolDown <= 0 && !isFinishTime)
        {
            newBall();
            timeCoolDown = timeBallCoolDown;
        }
        // Popups hide themselves once their timer, set to timeSprite by showSprite, has run out.
        if (timeCleanSprite > 0)
        {
            timeCleanSprite -= Time.fixedDeltaTime;
        }
        else
        {
            spriteClean.SetActive(false);
        }
        if (timeNumGoalSprite > 0)
        {
            timeNumGoalSprite -= Time.fixedDeltaTime;
        }
        else
        {
            spriteNumGoal.gameObject.SetActive(false);
        }

        
    }

    /// <summary>
    /// Spawns the next ball at a random point inside scopeX and scopeY. At end of time it instead
    /// removes the current ball and its shadow and sets isEndGame.
    /// </summary>
    public void newBall()
    {
        isDown = false;
        if (gameScriptOnline.isEndTime)
        {
            if (myBall!=null)
            {
                // Looks the clone up by its instantiated name to reach its BallShot shadow, which
                // is destroyed separately from the ball.
                Destroy(GameObject.Find("Ball(Clone)").GetComponent<BallShot>().shadow);
                Destroy(myBall);
            }

            isEndGame = true;
            return;
        }
        isEndGame = false;
        // The sprite is set on ballBasket before Instantiate, so the clone starts with the chosen
        // skin.
        ballBasket.GetComponent<SpriteRenderer>().sprite = sprSelectBall[PlayerPrefs.GetInt("numBall", 1) - 1];
        // Float Random.Range includes both ends, so x lies in [scopeX[0], scopeX[1]] and y
        // likewise in the scopeY range.
        myBall = Instantiate(ballBasket, new Vector3(UnityEngine.Random.Range(scopeX[0], scopeX[1]),
            UnityEngine.Random.Range(scopeY[0], scopeY[1]), scopeZ), Quaternion.identity);
        if (myBall != null)
        {
            // The spawn x is kept for Score, so where the ball appears changes how many points its
            // goal is worth.
            distanceX = myBall.transform.position.x;
        }
        if (goal == 1)
        {
            UpdateScore();
        }
    }

    /// <summary>
    /// Counts a throw, shows the new count and starts the one-second wait that FixedUpdate turns
    /// into the next ball.
    /// </summary>
    public void Shot()
    {
        shootNumber++;
        txtNumMe.text = shootNumber.ToString();
        isDown = true;
        timeCoolDown = timeBallCoolDown;
    }

    /// <summary>
    /// Ends the streak, so the next goal's streak bonus starts again from 1, and pushes the score
    /// to the display.
    /// </summary>
    public void breakCombo()
    {
        NumGoal = 0;
        UpdateScore();
    }

    /// <summary>
    /// Adds a goal to the streak, shows the streak badge from the second goal on and records the
    /// best streak. Points are distanceX + 550 + 70 per streak goal, plus 130 for a clean shot,
    /// doubled once if the double pref is set. For a clean shot with NumGoal 3 and distanceX -2.5:
    /// -2.5 + 550 + 210 + 130 = 887.5, cast to 887, or 1775 when doubled.
    /// </summary>
    public void Score(bool clean,bool back_wall,bool isAmazing)
    {
        // Stored before showSprite runs, so the streak sound check sees this shot's flags.
        cleanShotAudio = clean;
        isAmazingAudio = isAmazing;

        NumGoal++;
        if (NumGoal > 1)
        {
            // Single digits go in imgNumGoal2 alone; from 10 up, imgNumGoal2 holds the tens and
            // imgNumGoal1 the ones, so 13 shows sprites 1 and 3.
            if (NumGoal < 10)
            {
                imgNumGoal2.sprite = sprNumGoal[NumGoal % 10];
                imgNumGoal1.gameObject.SetActive(false);
            }
            else
            {
                imgNumGoal1.gameObject.SetActive(true);
                imgNumGoal1.sprite = sprNumGoal[NumGoal % 10];
                imgNumGoal2.sprite = sprNumGoal[NumGoal / 10];
            }
            showSprite("numgoal");
        }
        // Keeps the best streak across matches in the "numgoal" pref.
        if (PlayerPrefs.GetInt("numgoal", 0) < NumGoal)
        {
            PlayerPrefs.SetInt("numgoal", NumGoal);
        }
        if (clean)
        {
            showSprite("clean");
            // The double is spent on the first goal that uses it, because the pref is reset to 0
            // before scoring.
            if ( PlayerPrefs.GetInt("usedoubleonline", 0) == 1)
            {
                PlayerPrefs.SetInt("usedoubleonline", 0);

                // The popup text and the score use the same expression; the int cast truncates
                // toward zero, so the fraction of distanceX is dropped.
                txtScoreOn.text = "+" + ((int)(2 * (distanceX + 550 + NumGoal * 70 + 130))).ToString();

                StartCoroutine(IEtxtScoreOn());

                score += (int)((2 * (distanceX + 550 + (NumGoal * 70) + 130)));
            }
            else
            {
                txtScoreOn.text = "+" + ((int)(distanceX + 550 + NumGoal * 70 + 130)).ToString();
                StartCoroutine(IEtxtScoreOn());
                score += (int)(distanceX + 550 + (NumGoal * 70) + 130);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("usedoubleonline", 0) == 1)
            {
                PlayerPrefs.SetInt("usedoubleonline", 0);

                txtScoreOn.text = "+" + ((int)(2 * (distanceX + 550 + NumGoal * 70))).ToString();

                StartCoroutine(IEtxtScoreOn());

                score += (int)(2 * (distanceX + 550 + (NumGoal * 70)));
            }
            else
            {

                txtScoreOn.text = "+" + ((int)(distanceX + 550 + NumGoal * 70)).ToString();
                StartCoroutine(IEtxtScoreOn());
                score += (int)(distanceX + 550 + (NumGoal * 70));
            }
        }

        txtScoreMe.text = score.ToString();
        // Saves prefs here so the best streak and a spent double persist.
        PlayerPrefs.Save();
        UpdateScore();

        if (isEndGame)
        {
            return;


        }

    }

    /// <summary>
    /// Shows the points popup for half a second of scaled time, then hides it.
    /// </summary>
    IEnumerator IEtxtScoreOn()
    {
        txtScoreOn.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        txtScoreOn.gameObject.SetActive(false);
        Debug.Log("txt score>>"+txtScoreOn.IsActive());
    }


    /// <summary>
    /// Turns off the live score display once the game reports its time as over; FixedUpdate calls
    /// this on every step while isFinishTime is true.
    /// </summary>
    public void finishTime()
    {

        if (gameScriptOnline.isEndTime)
        {
            showScoreOnline.enabled = false;
        }
    }

    /// <summary>
    /// Places a popup at a random spot, shows it for timeSprite seconds and plays one of its
    /// sounds.
    /// </summary>
    void showSprite(string sprite_name)
    {
        switch (sprite_name)
        {
            case "clean":
                cleanShotAudio = true;
                spriteClean.transform.position = new Vector3(UnityEngine.Random.Range(-4.83f, -3.22f),
                    UnityEngine.Random.Range(2.31f, 3.41f), 0);
                spriteClean.SetActive(true);
                timeCleanSprite = timeSprite;

                //صدا


                int n = UnityEngine.Random.Range(0, 10000000) % 4;
                audioSourceClean.clip = audioClipClean[n];
                audioSourceClean.Play();

                break;
            case "numgoal":
                spriteNumGoal.transform.position = new Vector3(UnityEngine.Random.Range(-5.34f, 3.34f),
                    UnityEngine.Random.Range(-5.36f, -0.41f), 0);
                spriteNumGoal.gameObject.SetActive(true);
                timeNumGoalSprite = timeSprite;


                //صدا


                int n1 = UnityEngine.Random.Range(0, 10000000) % 8;
                // Streak sounds stay silent after a clean or amazing shot. Clips 5 to 7 play only
                // on streaks divisible by 3 and clips 0 to 4 only on even streaks, so a streak of
                // 6 can play either set, 3 only the higher clips, and 5 none.
                if (!cleanShotAudio && !isAmazingAudio)
                {
                    audioSourceNumGoal.clip = audioClipNumGoal[n1];
                    if (n1 > 4)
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
    /// Passes the current goal and score to the score display.
    /// </summary>
    public void UpdateScore()
    {
        showScoreOnline.Set(goal, score);
    }

    /// <summary>
    /// Calls endGame and then stopRealTime on MatchScript, in that order.
    /// </summary>
    public void stopRealTime()
    {
        matchScript.endGame();
        matchScript.stopRealTime();
    }

    /// <summary>
    /// Bot that keeps pace with the player. After 13 s it starts the miss counter, then every 3 s,
    /// while "deltatimeonline" is at least 0 (6000 if unset), it adds points scaled to the player's
    /// lead: 1000–2499 for a lead above 2000, 800–999 above 1000, 600–799 for any lead, and
    /// otherwise a 1-in-10 chance of 600–799.
    /// </summary>
    IEnumerator IEwinRobat()//حرکت برای حالت بردن
    {
        yield return new WaitForSeconds(13);
        StartCoroutine(IEshoot());
        while (PlayerPrefs.GetFloat("deltatimeonline", 6000) >= 0)
        {
            if (score > (scoreRobat + 2000))
            {
                scoreRobat += UnityEngine.Random.Range(1000, 2500);
                numberRobat += 1;
                goalRobat += 1;
            }
            else if (score > (scoreRobat + 1000))
            {
                scoreRobat += UnityEngine.Random.Range(800, 1000);
                numberRobat += 1;
                goalRobat += 1;
            }
            else if (score > scoreRobat)
            {
                scoreRobat += UnityEngine.Random.Range(600, 800);
                numberRobat += 1;
                goalRobat += 1;
            }
            else if (UnityEngine.Random.Range(0, 10) > 8)
            {
                scoreRobat += UnityEngine.Random.Range(600, 800);
                numberRobat += 1;
                goalRobat += 1;
            }
            yield return new WaitForSeconds(3);

        }

        // Once time is up the bot keeps scoring 600–1499 every 2 s until it reaches or passes the
        // player, so the match ends tied or with the bot ahead; setting fTimePlayer to 0 then lets
        // Update settle the result.
        while (score > scoreRobat)
        {
            scoreRobat += UnityEngine.Random.Range(600, 1500);
            goalRobat++;
            numberRobat++;
            yield return new WaitForSeconds(2);
        }
        fTimePlayer = 0;
    }

    /// <summary>
    /// Bot that trails the player. Every 3 s it scores 1000–1999 only when the player leads by more
    /// than 2000, or 600–999 with a 6-in-10 chance when the lead is more than 600; with a smaller
    /// lead it does nothing. A single step can still overtake, for example a 900 gain against a 700
    /// lead.
    /// </summary>
    IEnumerator IEloseRobat()
    {
        yield return new WaitForSeconds(13);
        StartCoroutine(IEshoot());
        while (PlayerPrefs.GetFloat("deltatimeonline", 6000) >= 0)
        {
            if ((score - 2000) > scoreRobat)
            {
                scoreRobat += UnityEngine.Random.Range(1000, 2000);
                numberRobat += 1;
                goalRobat += 1;
            }
            else if ((score - 600) > scoreRobat && UnityEngine.Random.Range(0, 10) > 3)
            {
                scoreRobat += UnityEngine.Random.Range(600, 1000);
                numberRobat += 1;
                goalRobat += 1;
            }
            yield return new WaitForSeconds(3);
        }
        // Ends the match as soon as the polled time runs out, with no catch-up phase.
        fTimePlayer = 0;

    }

    /// <summary>
    /// Adds one shot without a goal every 6 s, which lowers the bot's accuracy, goalRobat /
    /// numberRobat, between its scoring steps.
    /// </summary>
    IEnumerator IEshoot()
    {
        while (PlayerPrefs.GetFloat("deltatimeonline", 6000) >= 0)
        {
            numberRobat++;
            yield return new WaitForSeconds(6);

        }
    }

}
