using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The main menu's controller. It shows the coin balance and the stored power-up counts, starts
/// the modes, stores the player's name and acts on the flags that other scenes leave for the menu.
/// The core scene's power-up panel uses it too.
/// </summary>
public class MainController : MonoBehaviour {

    public Text txtcoin;
    public Text txtnumfull, txtnumdec, txtnumdbl,
        txtNumFullTime, txtNumDblTime, txtNumIncTime, txtNumDecTime;

    public Button btnFullDot, btnReduce, btnDuoble,
        btnFullTime, btnDblTime, btnIncTime, btnDecTime;

    // While one of these is set, PowerUp sells that item through a video instead of coins.
    public bool videoActiveFullDot, videoActiveDecDis, videoActiveDoubleScore, videoActiveIncTime;

    public PowerUp powerUp;
    public RankingController rankingController;
    public MatchScript matchScript;

    public GameObject panelGotoSence, panelUser;


    void Start()
    {
        settxtpowerup();
        managebtnstart();
        manageBtnStartTime();

        // Each flag is left by another scene before it goes to "MainMenu", and is cleared here so
        // it is acted on once.
        if (PlayerPrefs.GetInt("restart", 0) == 1)
        {
            PlayerPrefs.SetInt("restart", 0);
            goToMainFunc("GamePlay");
        }
        if (PlayerPrefs.GetInt("restartChallenge", 0) == 1)
        {
            PlayerPrefs.SetInt("restartChallenge", 0);
            goToMainFunc("GamePlayChallenge");
        }
        if (PlayerPrefs.GetInt("restartOnlone", 0) == 1)
        {
            PlayerPrefs.SetInt("restartOnlone", 0);
            matchScript.connectRealTime(PlayerPrefs.GetInt("modelgame", 0));
        }
        if (PlayerPrefs.GetInt("openRanking", 0) == 1)
        {
            PlayerPrefs.SetInt("openRanking", 0);
            rankingController.panelLeaderBoard.gameObject.SetActive(true);
            rankingController.loadranktotal();
        }
        if (PlayerPrefs.GetInt("openRankingOnline", 0) == 1)
        {
            PlayerPrefs.SetInt("openRankingOnline", 0);
            rankingController.panelLeaderBoard.gameObject.SetActive(true);
            rankingController.loadranktotal();
        }
        if (PlayerPrefs.GetInt("openRankingMove", 0) == 1)
        {
            PlayerPrefs.SetInt("openRankingMove", 0);
            rankingController.panelRankingChallenge.gameObject.SetActive(true);
            rankingController.LoadMoveRanking();
        }
        if (PlayerPrefs.GetInt("openRankingDafe", 0) == 1)
        {
            PlayerPrefs.SetInt("openRankingDafe", 0);
            rankingController.panelRankingChallenge.gameObject.SetActive(true);
            rankingController.LoadDafeRanking();
        }
        if (PlayerPrefs.GetInt("openRankingObject", 0) == 1)
        {
            PlayerPrefs.SetInt("openRankingObject", 0);
            rankingController.panelRankingChallenge.gameObject.SetActive(true);
            rankingController.LoadObjectRanking();
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Shows the stored counts and the coin balance, and gives powerUp the same counts, since its
    /// counters start at 0 in every scene.
    /// </summary>
    public void settxtpowerup()
    {
        powerUp.fulldotnum = PlayerPrefs.GetInt("fulldot", 0);
        powerUp.decresaenum = PlayerPrefs.GetInt("decdis", 0);
        powerUp.doublesconum = PlayerPrefs.GetInt("doublescore", 0);
        powerUp.fullTime = PlayerPrefs.GetInt("fulldottime", 0);
        powerUp.doubleTime = PlayerPrefs.GetInt("dbltime", 0);
        powerUp.incraseTime = PlayerPrefs.GetInt("inctime", 0);
        powerUp.decTime = PlayerPrefs.GetInt("dectime", 0);

        txtnumfull.text = powerUp.fulldotnum.ToString();
        txtnumdec.text = powerUp.decresaenum.ToString();
        txtnumdbl.text = powerUp.doublesconum.ToString();
        txtNumFullTime.text = powerUp.fullTime.ToString();
        txtNumDblTime.text = powerUp.doubleTime.ToString();
        txtNumIncTime.text = powerUp.incraseTime.ToString();
        txtNumDecTime.text = powerUp.decTime.ToString();

        txtcoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
    }

    public void managebtnstart()
    {
        btnFullDot.interactable = PlayerPrefs.GetInt("fulldot", 0) > 0;
        btnReduce.interactable = PlayerPrefs.GetInt("decdis", 0) > 0;
        btnDuoble.interactable = PlayerPrefs.GetInt("doublescore", 0) > 0;
    }

    public void manageBtnStartTime()
    {
        btnFullTime.interactable = PlayerPrefs.GetInt("fulldottime", 0) > 0;
        btnDblTime.interactable = PlayerPrefs.GetInt("dbltime", 0) > 0;
        btnIncTime.interactable = PlayerPrefs.GetInt("inctime", 0) > 0;
        btnDecTime.interactable = PlayerPrefs.GetInt("dectime", 0) > 0;
    }

    // GameScript reads "Time" once: 0 is ball mode, 10 is timed mode.
    public void startGame()
    {
        PlayerPrefs.SetInt("Time", 0);
        PlayerPrefs.Save();
        goToMainFunc("GamePlay");
    }

    public void startGameTime()
    {
        PlayerPrefs.SetInt("Time", 10);
        PlayerPrefs.Save();
        goToMainFunc("GamePlay");
    }

    /// <summary>
    /// mode is "Move", "Dafe" or "Object". Its flag is stored as 1 and the other two as 0.
    /// </summary>
    public void startChallenge(string mode)
    {
        PlayerPrefs.SetInt("Move", mode == "Move" ? 1 : 0);
        PlayerPrefs.SetInt("Dafe", mode == "Dafe" ? 1 : 0);
        PlayerPrefs.SetInt("Object", mode == "Object" ? 1 : 0);
        PlayerPrefs.Save();
        goToMainFunc("GamePlayChallenge");
    }

    /// <summary>
    /// Called by the name field when editing ends. An empty name is refused and the panel stays
    /// open.
    /// </summary>
    public void setUsername(string name)
    {
        if (name == "")
        {
            return;
        }
        PlayerPrefs.SetString("username", name);
        PlayerPrefs.Save();
        if (PlayerPrefs.GetInt("userid", 0) == 0)
        {
            rankingController.insertusername();
        }
        else
        {
            rankingController.update_user();
        }
        rankingController.whenEnterName();
        panelUser.gameObject.SetActive(false);
    }

    private IEnumerator goToMain(string scene)
    {
        panelGotoSence.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        yield return null;
        // With allowSceneActivation false, the load is held at progress 0.9 until it is allowed.
        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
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
        Time.timeScale = 1;
        StartCoroutine(goToMain(scene));
    }
}
