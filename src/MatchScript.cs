/*
 * Runs the screen that finds an opponent for an online match. It checks the player's coins against
 * the chosen mode, starts the realtime service, requests matchmaking, joins the match that is
 * found, exchanges player names and then loads the GamePlayOnline scene. Control moves through
 * callbacks: connectRealTime's OnOpen calls createMatch; Update attaches OnMatchFound, which calls
 * joinGame, while iMatch is 1; and it attaches OnGameStarted, which starts IEsendGetName, while
 * join is 1. If no match is found, IEstartRobatGame puts a name from randomName and a preset
 * outcome in its place. Mode settings, the robat flag and user ids are kept in PlayerPrefs, and
 * the realtime game is held in a static field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Backtory.Core.Public;
using Backtory.Core;
using System;
using UnityEngine.SceneManagement;

public class MatchScript : MonoBehaviour
{

    public Text txtScorePlayer;
    public Text txtNumPlayer;
    public Text txtAccPlayer;
    public Text txtScorePlayerCore;
    public Text txtCupMe;
    public Text txtCupPlayer;
    public Text txtUserMe;
    public Text txtUserPlayer;
    public Text txtUserMeEnd;
    public Text txtUserPlayerEnd;
    public Text txtNamePlayer;
    public Text txtNameMe;
    public Image imgScoreMe;
    public Image imgAccMe;
    public Image imgNumMe;
    public Image imgCupMe;
    public Image imgScorePlayer;
    public Image imgAccPlayer;
    public Image imgNumPlayer;
    public Image imgCupPlayer;

    public Image imgGoldScoreMe;
    public Image imgGoldAccMe;
    public Image imgGoldNumMe;
    public Image imgGoldCupMe;
    public Image imgGoldScorePlayer;
    public Image imgGoldAccPlayer;
    public Image imgGoldNumPlayer;
    public Image imgGoldCupPlayer;

    public Image imgLeave;

    public ScoreScriptOnline scoreScriptOnline;
    public GameObject panelLoading;
    public GameObject panelError;
    public GameObject panelGoToSence;
    public GameObject panelFindPlayer;
    public GameObject panelNoCoin;
    public GameObject namePack;
    public GameObject btnClose;


    public Text txtPanelError;

    public Animator animNamePack;
    public Animator animPanel;


    /// <summary>
    /// Skill value sent with the matchmaking request; createMatch always sets it to 1000.
    /// </summary>
    private int score;
    /// <summary>
    /// Set to 1 by the join OnOpen callback; while it is 1, Update attaches the OnGameStarted
    /// handler. It returns to 0 on start, close or error.
    /// </summary>
    private int join;
    private int start;
    /// <summary>
    /// Is 1 while a matchmaking request is pending; Update attaches the result handlers only then,
    /// and either result handler sets it back to 0.
    /// </summary>
    private int iMatch;

    private BacktoryMatch challengeMatch;
    private BacktoryMatch defautMatch;
    private BacktoryChallenge invitedChallenge;
    private BacktoryChallenge requestedChallenge;
    private BacktoryMatchMaking backtoryMatchMaking;
    /// <summary>
    /// Static, so it does not belong to one instance of this component; Start clears it, joinGame
    /// sets it, and the coroutines and SendEndScore read it.
    /// </summary>
    private static BacktoryRealtimeGame backtoryRealtimeGame;
    private static BacktoryRealtimeGame backtoryRealtimeBackup;
    private static Action it;
    private static Action<IBacktoryResponse> iu;

    /// <summary>
    /// Pool of opponent names for the robat game; an entry that appears twice is drawn twice as
    /// often.
    /// </summary>
    string[] randomName = {"امیرعلی", "نیما", "فاطمه", "اخضر", "نرگس", "حسین", "شهریار", "زهرا", "سعید", "پرسپولیس",
        "mohammad", "parsa", "nova2021", "skyrunner", "comet1385", "siavash", "Milad", "mohsen", "C.R.7", "مهرناز", "رضا", "کیان",
        "اشکان", "سجاد", "قاسم", "محمد", "پارسا", "سام", "امید", "امیر", "nemat", "ZETA.KB", "falcon 9", "leo_tx", "pixelhunter",
        "qrt048", "ORBIT 2018","sam", "شاهین۸۸", "mahan", "ابوالفضل", "ستاره", "صادق", "حمید", "فرزاد", "مانی", "سهند",
        "مصطفی", "ارمیا", "محسن", "niki", "saeed", "k.q.4", "TARA", "saman", "roham","siamand","yasin","Mr E","stormfox","اشکان",
        "حسام","ریحانه","مهدی","عرفان","بهراد","حسن","یزدان","مجید","مبین","amin","majid","Rasoul","c.ronaldo","77qwopx12","Mehdi",
        "blaze.k","t1ger","zooom","wolfff","محمدجواد","الینا","عرشیا","فریبرز","باران","ارسلان","طاها","علی اصغر","آرتین",
        "الی","Orion23","moon:star","quiet river","ADMIRAL","zahra","Arvin","shahrooz","echoblade",
        "Ali","nimo xx","ارشید","حسین","علی اکبر","پوریا","شهروز","مهراب","آرمین","یونس","عامر","سینا","matin","j.j",
        "fizzo","amirali","kbz07","leo.vk","rook.king","Ali","amir","NINJA"};



    void Start()
    {
        backtoryRealtimeGame = null;
    }

    void Update()
    {
        if (backtoryMatchMaking != null && iMatch == 1)
        {

            // Assigning with = replaces any earlier delegate, so reassigning it every frame still
            // leaves one handler attached.
            backtoryMatchMaking.OnMatchFound = match =>
            {
                Debug.Log("Found Match Id: " + match.MatchId);
                Debug.Log("Address: " + match.Address);
                Debug.Log("Match found webhook response: " + match.ExtraMessage);

                Debug.Log("Players of Match: ");
                for (int i = 0; i < match.MatchParticipants.Count; i++)
                {
                    Debug.Log("UserId: " + match.MatchParticipants[i]);
                }

                // joinGame builds the realtime game from defautMatch, so it must be stored before
                // the call below.
                this.defautMatch = match;
                iMatch = 0;

                this.joinGame();
            };

            backtoryMatchMaking.OnMatchNotFound = message =>
            {
                // A failed search falls back to the robat game, which cancels the search and stops
                // the realtime service.
                StartCoroutine(IEstartRobatGame());
                Debug.Log("Request with id: " + message.MatchMakingRequestId + " failed.");
                Debug.Log("Category: " + message.MatchmakingName);
                Debug.Log("Skill: " + message.Skill);
                Debug.Log("MetaData: " + message.MetaData);
                iMatch = 0;
            };

        }

        if (backtoryRealtimeGame != null)
        {
            Debug.Log("start");
            if (join == 1)
            {
                Debug.Log("start join=1");
                // Reattached each frame while join is 1; the handler clears join, so reattaching
                // stops once the game starts.
                backtoryRealtimeGame.OnGameStarted = () =>
                {
                    join = 0;
                    Debug.Log("start sned name ie start");
                    StartCoroutine(IEsendGetName());
                };
            }


        }

    }

    IEnumerator goToMain(string scene)
    {
        panelGoToSence.gameObject.SetActive(true);
        // Shows the transition panel for half a second before loading starts.
        yield return new WaitForSeconds(0.5f);
        yield return null;
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        // With activation held, Unity stops progress at 0.9 and isDone stays false, so the check
        // below releases the scene and the loop can end.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {

            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }



    public void goToMainFunc(string scene)
    {
        StartCoroutine(goToMain(scene));
    }

    public void connectRealTime(int modelGame)
    {
        // Clears the robat flag left by any earlier robat game, so IEsendGetMessage takes the
        // networked branch for this match.
        PlayerPrefs.SetInt("robat", 0);
        PlayerPrefs.SetInt("modelgame", modelGame);
        txtNameMe.text = Fa.faConvert(PlayerPrefs.GetString("username", "مهمان"));

        // Stores entry cost, win amount and cup value per mode. For example, mode 2 stores 500,
        // 1000 and 80; any mode other than 1 to 3 stores 100, 100 and 0.
        if (modelGame == 1)
        {
            PlayerPrefs.SetInt("modelcoin", 300);
            PlayerPrefs.SetInt("modelwincoin", 600);
            PlayerPrefs.SetInt("modelcup", 60);
        }
        else if (modelGame == 2)
        {
            PlayerPrefs.SetInt("modelcoin", 500);
            PlayerPrefs.SetInt("modelwincoin", 1000);
            PlayerPrefs.SetInt("modelcup", 80);

        }
        else if (modelGame == 3)
        {
            PlayerPrefs.SetInt("modelcoin", 1000);
            PlayerPrefs.SetInt("modelwincoin", 2000);
            PlayerPrefs.SetInt("modelcup", 100);

        }
        else
        {
            PlayerPrefs.SetInt("modelcoin", 100);
            PlayerPrefs.SetInt("modelwincoin", 100);
            PlayerPrefs.SetInt("modelcup", 0);
        }
        PlayerPrefs.Save();




        // The player needs at least modelcoin coins. For example, 250 coins in mode 1 gives 250 -
        // 300 = -50, so the no-coin panel opens; coins are only checked here, not taken.
        if (((PlayerPrefs.GetInt("coin", 0) - PlayerPrefs.GetInt("modelcoin", 0)) >= 0))
        {
            panelFindPlayer.gameObject.SetActive(true);
            BacktoryClient.StartRealtimeService(new BacktoryConnectionStatusListener
            {
                OnOpen = () =>
                {
                    Debug.Log("Realtime service started successfully!");
                    // Turned on before the request so Update can attach handlers; for a mode other
                    // than 1 to 3 the branches below request no match.
                    iMatch = 1;
                    if (modelGame == 1)
                    {
                        this.createMatch("playing_classic");

                    }
                    else if (modelGame == 2)
                    {
                        this.createMatch("playing_pro");

                    }
                    else if (modelGame == 3)
                    {
                        this.createMatch("playing_top");

                    }
                },
                OnClose = () =>
                {
                    Debug.Log("Realtime service stopped successfully!");
                },
                OnError = errMessage =>
                {
                    // A failed connection closes the search panel and shows the error panel with a
                    // message.
                    Debug.Log("Start realtime error!" + errMessage);
                    panelFindPlayer.gameObject.SetActive(false);
                    txtPanelError.text = Fa.faConvert("ارتباط با سرور برقرار نشد!");
                    panelError.gameObject.SetActive(true);
                }
            });
        }
        else
        {
            panelNoCoin.gameObject.SetActive(true);
            panelFindPlayer.gameObject.SetActive(false);
        }

    }

    public void stopRealTime()
    {
        BacktoryClient.StopRealtimeService();
    }





    public void createMatch(string strNameMatch)
    {

        // Every request uses the same skill value, whatever the mode.
        score = 1000;
        backtoryMatchMaking = new BacktoryMatchMaking(strNameMatch, score);

        // The request metadata is a JSON string that carries the stored username as "name"; on
        // success the callback sets iMatch to 1 again.
        backtoryMatchMaking.Request("{\"name\": \"" + PlayerPrefs.GetString("username", string.Empty) + "\", \"profilePic\": \"http://storage.backtory.com/my-app/test.png\" }", response =>
        {
            if (response.Successful)
            {

                Debug.Log("Request match succeeded.");
                iMatch = 1;
            }
            else
            {
                Debug.Log("Operation failed with code: " + response.Code + " and message: " + response.Message);
            }
        });

    }

    public void cancelMatch()
    {
        // Cancel method stops the player's search!
        backtoryMatchMaking.Cancel(response =>
        {
            if (response.Successful)
            {
                Debug.Log("Your matchmaking request is cancelled now.");
            }
            else
            {
                Debug.Log("Operation failed with code: " + response.Code + " and message: " + response.Message);
            }
        });
    }

    public void joinGame()
    {
        // Built from the match stored by OnMatchFound, and kept in the static field that Update
        // and the coroutines use.
        backtoryRealtimeGame = new BacktoryRealtimeGame(defautMatch);
        backtoryRealtimeGame.Join(new BacktoryConnectionStatusListener
        {
            OnOpen = () =>
            {
                Debug.Log("Joined successfully.");
                // Lets Update attach the game-start handler on its next frame; close and error
                // clear it, so no start handler is attached then.
                join = 1;
            },
            OnClose = () =>
            {
                Debug.Log("Left successfully.");
                join = 0;
            },
            OnError = message =>
            {
                Debug.Log("Error in connect and join!");
                join = 0;
            }
        });
    }

    public void endGame()
    {
        backtoryRealtimeGame.Leave();
    }

    public void leftPlayer(BacktoryRealtimeGame backtoryRealtimeGame)
    {

        // Shows the leave image; IEsendGetMessage assigns its own OnPlayerLeft with =, which
        // replaces this handler.
        backtoryRealtimeGame.OnPlayerLeft = message =>
        {
            imgLeave.gameObject.SetActive(true);
            Debug.Log("User with id: " + message.UserId + " is disconnected from game");
        };
    }

    public IEnumerator IEsendGetMessage()
    {
        // In a robat game the labels are filled once and the coroutine ends without sending
        // anything.
        if (PlayerPrefs.GetInt("robat", 0) == 1)
        {
            txtUserMe.text = Fa.faConvert(PlayerPrefs.GetString("username", "مهمان"));
            txtUserMeEnd.text = Fa.faConvert(PlayerPrefs.GetString("username", "مهمان"));
            // robatname was already passed through Fa.faConvert in IEstartRobatGame, so it is used
            // without being converted again.
            txtUserPlayer.text = PlayerPrefs.GetString("robatname", "مهمان");
            txtUserPlayerEnd.text = txtUserPlayer.text;
        }
        else
        {
            Debug.Log("<<<start IESEND GET MESSAGE");
            // Runs for as long as the coroutine does, sending the local score and reattaching both
            // handlers every 2 seconds.
            while (true)
            {
                if (backtoryRealtimeGame != null)
                {
                    // The "time" field is "0" when deltatimeonline is at most 2 and "10"
                    // otherwise; a missing key reads as 6000, so the value is "10". For example,
                    // 1.5 sends "0".
                    if (PlayerPrefs.GetFloat("deltatimeonline", 6000) <= 2)
                    {
                        Dictionary<string, string> data = new Dictionary<string, string>
                        {
                            {"score", scoreScriptOnline.txtScoreMe.text },
                            {"acc", scoreScriptOnline.txtAccuracy.text },
                            {"num", scoreScriptOnline.txtNumMe.text},
                            {"username", PlayerPrefs.GetString("username", "مهمان")},
                            {"time", "0" },
                        };

                        bool ignoreWebhook = true;
                        backtoryRealtimeGame.SendGameEvent("Score", data, ignoreWebhook);
                    }
                    else
                    {
                        Dictionary<string, string> data = new Dictionary<string, string>
                        {
                            {"score", scoreScriptOnline.txtScoreMe.text },
                            {"acc", scoreScriptOnline.txtAccuracy.text },
                            {"num", scoreScriptOnline.txtNumMe.text},
                            {"username", PlayerPrefs.GetString("username", "مهمان")},
                            {"time", "10" },
                        };
                        bool ignoreWebhook = true;
                        backtoryRealtimeGame.SendGameEvent("Score", data, ignoreWebhook);
                    }

                    backtoryRealtimeGame.OnGameEvent = message =>
                    {

                        // Events whose sender id matches the stored useridonline are skipped, so
                        // only the other player's values fill the opponent labels.
                        if (message.UserId != PlayerPrefs.GetString("useridonline", string.Empty))
                        {
                            txtAccPlayer.text = (string)message.Data["acc"];
                            txtNumPlayer.text = (string)message.Data["num"];
                            txtScorePlayer.text = (string)message.Data["score"];
                            txtScorePlayerCore.text = (string)message.Data["score"];
                            txtUserMe.text = Fa.faConvert(PlayerPrefs.GetString("username", "مهمان"));
                            txtUserMeEnd.text = Fa.faConvert(PlayerPrefs.GetString("username", "مهمان"));
                            txtUserPlayer.text = Fa.faConvert((string)message.Data["username"]);
                            txtUserPlayerEnd.text = txtUserPlayer.text;
                            // The time string is parsed with float.Parse, so the "0", "10" or
                            // "100000" sent by the other side becomes fTimePlayer.
                            scoreScriptOnline.fTimePlayer = float.Parse((string)message.Data["time"]);

                        }

                    };



                    backtoryRealtimeGame.OnPlayerLeft = message =>
                    {

                        // When the opponent leaves, fTimePlayer is set to zero.
                        scoreScriptOnline.fTimePlayer = 0f;
                        Debug.Log("User with id: " + message.UserId + " is disconnected from game");

                    };



                }



                yield return new WaitForSeconds(2);

            }

        }

    }

    public IEnumerator IEsendGetName()
    {
        // Clears join again, so Update stops attaching OnGameStarted even if this coroutine was
        // not started from that handler.
        join = 0;

        // Resends the Name event every second until an event from another user fills
        // txtNamePlayer; the loop does not end until that happens.
        while (txtNamePlayer.text == string.Empty)
        {
            Debug.Log("Match finally started, let's do our best");
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                                {"username", PlayerPrefs.GetString("username", "مهمان")},
            };
            bool ignoreWebhook = true;
            backtoryRealtimeGame.SendGameEvent("Name", data, ignoreWebhook);

            backtoryRealtimeGame.OnGameEvent = message =>
            {
                // useridplayer is written for every event, before the sender check, so it holds
                // the id of the last sender.
                PlayerPrefs.SetString("useridplayer", message.UserId);
                if (message.UserId != PlayerPrefs.GetString("useridonline", string.Empty))
                {
                    txtNamePlayer.text = Fa.faConvert((string)message.Data["username"]);
                }

            };

            yield return new WaitForSeconds(1);
        }
        // Reveals the opponent's name, waits 4 seconds for the animation, then closes the panel
        // and loads the game scene.
        namePack.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(false);
        animNamePack.Play("animNameStop");
        txtNamePlayer.gameObject.SetActive(true);
        yield return new WaitForSeconds(4);

        animPanel.Play("PanelanimInverse");
        panelFindPlayer.gameObject.SetActive(false);
        goToMainFunc("GamePlayOnline");
    }

    /// <summary>
    /// Sends a zeroed score with time "100000", far above the "0" and "10" sent while playing.
    /// A bot game has no realtime game and sends nothing.
    /// </summary>
    public void SendEndScore()
    {
        Debug.Log("send end score>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
        Dictionary<string, string> dataEnd = new Dictionary<string, string>
        {
            
            {"score", "0" },
            {"acc", "0%" },
            {"num", "0"},
            {"username", PlayerPrefs.GetString("username", "مهمان")},
            {"time", "100000" },

        };

        // The event is sent only when a realtime game exists.
        bool ignoreWebhook = true;
        if (backtoryRealtimeGame != null)
            backtoryRealtimeGame.SendGameEvent("Score", dataEnd, ignoreWebhook);
    }

    public IEnumerator IEstartRobatGame()
    {
        // Stops the pending search and the realtime connection before a robat game begins.
        cancelMatch();
        stopRealTime();

        // IEsendGetMessage reads this flag to skip networking.
        PlayerPrefs.SetInt("robat", 1);

        // Random.Range with int bounds excludes the maximum, so any index from 0 to Length - 1 can
        // be chosen.
        txtNamePlayer.text = Fa.faConvert(randomName[UnityEngine.Random.Range(0, randomName.Length)]);
        PlayerPrefs.SetString("robatname", txtNamePlayer.text);

        // randomResult is 0 to 99999. Mode 1 gives 0 or 1 half the time each. In mode 2, 0 is
        // chosen for ranges below 20000 and from 60000 to 79999, which is 40%; in mode 3, 0 is
        // chosen for ranges below 16000 and from 48000 to 63999, which is 32%. For example, 55000
        // in mode 2 gives 1. Any other mode leaves robatresult as it was.
        int randomResult = UnityEngine.Random.Range(0, 100000);
        if (PlayerPrefs.GetInt("modelgame", 0) == 1)
        {
            if (randomResult < 25000)
            {
                PlayerPrefs.SetInt("robatresult", 0);
            }
            else if (randomResult < 50000)
            {
                PlayerPrefs.SetInt("robatresult", 1);
            }
            else if (randomResult < 75000)
            {
                PlayerPrefs.SetInt("robatresult", 0);
            }
            else
            {
                PlayerPrefs.SetInt("robatresult", 1);
            }

        }
        else if (PlayerPrefs.GetInt("modelgame", 0) == 2)
        {
            if (randomResult < 20000)
            {
                PlayerPrefs.SetInt("robatresult", 0);
            }
            else if (randomResult < 40000)
            {
                PlayerPrefs.SetInt("robatresult", 1);
            }
            else if (randomResult < 60000)
            {
                PlayerPrefs.SetInt("robatresult", 1);
            }
            else if (randomResult < 80000)
            {
                PlayerPrefs.SetInt("robatresult", 0);
            }
            else
            {
                PlayerPrefs.SetInt("robatresult", 1);
            }
        }
        else if (PlayerPrefs.GetInt("modelgame", 0) == 3)
        {
            if (randomResult < 16000)
            {
                PlayerPrefs.SetInt("robatresult", 0);
            }
            else if (randomResult < 32000)
            {
                PlayerPrefs.SetInt("robatresult", 1);
            }
            else if (randomResult < 48000)
            {
                PlayerPrefs.SetInt("robatresult", 1);
            }
            else if (randomResult < 64000)
            {
                PlayerPrefs.SetInt("robatresult", 0);
            }
            else
            {
                PlayerPrefs.SetInt("robatresult", 1);
            }
        }
        Debug.Log("robat game:" + PlayerPrefs.GetInt("robatresult", 0) + ">>>");


        // Uses the same reveal, wait and scene load as IEsendGetName, with the name chosen above.
        namePack.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(false);

        animNamePack.Play("animNameStop");
        txtNamePlayer.gameObject.SetActive(true);
        yield return new WaitForSeconds(4);

        animPanel.Play("PanelanimInverse");
        panelFindPlayer.gameObject.SetActive(false);
        goToMainFunc("GamePlayOnline");
    }


}
