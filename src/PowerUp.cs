/*
 * Sells power-ups in two groups, per-game and timed, and sends each button either to an ad-based
 * purchase or to a coin purchase. Each click handler checks a flag on mainController: when the
 * flag is set, the matching TaplighScript method handles the purchase, and otherwise the coin
 * method runs. Each coin method reads the owned count and the coin balance from PlayerPrefs and
 * deducts the price. It then increments an in-memory counter, writes that counter back under the
 * same key, sets the red or green marker, and saves. Every coin method ends by asking
 * mainController to refresh the power-up text and start buttons, whether or not the purchase went
 * through.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUp : MonoBehaviour
{
    /// <summary>
    /// Working copy of the balance, read just before a deduction; nothing keeps it current between
    /// calls.
    /// </summary>
    private int coin;
    /// <summary>
    /// Per-power-up counters, each saved under its own key: fulldotnum as "fulldot", decresaenum as
    /// "decdis", doublesconum as "doublescore", fullTime as "fulldottime", decTime as "dectime",
    /// doubleTime as "dbltime", incraseTime as "inctime".
    /// </summary>
    public int fulldotnum, decresaenum, doublesconum, fullTime, decTime, doubleTime, incraseTime;

    public GameObject panelNoCoin;
    public GameObject panelWarningPowerUp;
    public Text txtCoin;
    /// <summary>
    /// imgRed and imgGreen use index 0 for full dot, 1 for decrease and 2 for double score; the
    /// timed arrays use 0 for full dot, 1 for double, 2 for increase time and 3 for decrease. Red
    /// shows below the cap and green shows at it.
    /// </summary>
    public Image[] imgGreen, imgRed, imgGreenTime, imgRedTime;
    public MainController mainController;
    public TaplighScript taplighScript;



    public void buyFullClick()
    {
        if (mainController.videoActiveFullDot == true)
        {
            taplighScript.BtnTaplighBuyDots();
        }
        else
        {
            buyfullnum();
        }
    }

    public void buyDecDisClick()
    {
        if (mainController.videoActiveDecDis == true)
        {
            taplighScript.BtnTaplighBuyDec();
        }
        else
        {
            buydecresenum();
        }
    }

    public void buyDoubleClick()
    {
        if (mainController.videoActiveDoubleScore == true)
        {
            taplighScript.BtnTaplighBuyDbl();
        }
        else
        {
            buydublenum();
        }
    }

    /// <summary>
    /// Uses the same videoActiveFullDot flag as buyFullClick, so that one flag picks the path for
    /// both full-dot buttons.
    /// </summary>
    public void buyFullTimeClick()
    {
        if (mainController.videoActiveFullDot == true)
        {
            taplighScript.BtnTaplighBuyDotsTime();
        }
        else
        {
            buyFullTime();
        }
    }

    /// <summary>
    /// Uses the same videoActiveDecDis flag as buyDecDisClick.
    /// </summary>
    public void buyDecDisTimeClick()
    {
        if (mainController.videoActiveDecDis == true)
        {
            taplighScript.BtnTaplighBuyDecTime();
        }
        else
        {
            buyDecTime();
        }
    }

    /// <summary>
    /// Uses the same videoActiveDoubleScore flag as buyDoubleClick.
    /// </summary>
    public void buyDoubleTimeClick()
    {
        if (mainController.videoActiveDoubleScore == true)
        {
            taplighScript.BtnTaplighBuyDblTime();
        }
        else
        {
            buyDblTime();
        }
    }

    public void buyIncTimeClick()
    {
        if (mainController.videoActiveIncTime == true)
        {
            taplighScript.BtnTaplighBuyIncTime();
        }
        else
        {
            buyIncTime();
        }
    }

    /// <summary>
    /// Price 200, cap 4, marker index 0. Example: with "fulldot" 2, a counter of 2 and 250 coins,
    /// the cap check passes and 250 - 200 = 50 is at least 0. The balance becomes 50, the counter
    /// and key become 3, and red stays. With 150 coins, 150 - 200 is below 0, so only panelNoCoin
    /// is shown.
    /// </summary>
    public void buyfullnum()
    {
        if (PlayerPrefs.GetInt("fulldot", 0) < 4)
        {
            coin = PlayerPrefs.GetInt("coin", 0);
            // Reads the balance from PlayerPrefs again instead of using coin; nothing is written
            // in between, so both give the same value.
            if ((PlayerPrefs.GetInt("coin", 0) - 200) >= 0)
            {
                PlayerPrefs.SetInt("coin", coin - 200);
                txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
                fulldotnum++;
                // Green appears once the counter reaches 4 or more.
                if (fulldotnum >= 4)
                {
                    imgRed[0].gameObject.SetActive(false);
                    imgGreen[0].gameObject.SetActive(true);
                }
                else
                {
                    imgRed[0].gameObject.SetActive(true);
                    imgGreen[0].gameObject.SetActive(false);
                }

                // The saved count is the field after its increment, not the PlayerPrefs value that
                // the cap check read plus one.
                PlayerPrefs.SetInt("fulldot", fulldotnum);
                PlayerPrefs.Save();
            }
            else
            {
                panelNoCoin.gameObject.SetActive(true);
            }
        }
        else
        {
            // Already at the cap, so the warning panel is shown and no coins are taken.
            panelWarningPowerUp.gameObject.SetActive(true);
        }

        // Runs on every outcome, including the no-coin and cap cases, so the displayed state is
        // refreshed in each case.
        mainController.settxtpowerup();
        mainController.managebtnstart();
    }

    /// <summary>
    /// Same flow as buyfullnum at 150 coins with cap 4 and marker index 1; green shows only when
    /// the counter is exactly 4.
    /// </summary>
    public void buydecresenum()
    {
        if (PlayerPrefs.GetInt("decdis", 0) < 4)
        {
            coin = PlayerPrefs.GetInt("coin", 0);
            if ((PlayerPrefs.GetInt("coin", 0) - 150) >= 0)
            {
                PlayerPrefs.SetInt("coin", coin - 150);
                txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
                decresaenum++;
                if (decresaenum == 4)
                {
                    imgRed[1].gameObject.SetActive(false);
                    imgGreen[1].gameObject.SetActive(true);
                }
                else
                {
                    imgRed[1].gameObject.SetActive(true);
                    imgGreen[1].gameObject.SetActive(false);
                }
                PlayerPrefs.SetInt("decdis", decresaenum);
                PlayerPrefs.Save();
            }
            else
            {
                panelNoCoin.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);            
        }

        mainController.settxtpowerup();
        mainController.managebtnstart();
    }

    /// <summary>
    /// Same flow at 100 coins with cap 4 and marker index 2; green shows only at exactly 4.
    /// </summary>
    public void buydublenum()
    {
        if (PlayerPrefs.GetInt("doublescore", 0) < 4)
        {
            coin = PlayerPrefs.GetInt("coin", 0);
            if ((PlayerPrefs.GetInt("coin", 0) - 100) >= 0)
            {
                PlayerPrefs.SetInt("coin", coin - 100);
                txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
                doublesconum++;
                if (doublesconum == 4)
                {
                    imgRed[2].gameObject.SetActive(false);
                    imgGreen[2].gameObject.SetActive(true);
                }

                else
                {
                    imgRed[2].gameObject.SetActive(true);
                    imgGreen[2].gameObject.SetActive(false);
                }
                PlayerPrefs.SetInt("doublescore", doublesconum);
                PlayerPrefs.Save();
            }
            else
            {
                panelNoCoin.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);           
        }

        mainController.settxtpowerup();
        mainController.managebtnstart();
    }

    /// <summary>
    /// Timed full dot at 200 coins with cap 4 and timed marker 0. It ends with manageBtnStartTime
    /// instead of managebtnstart, as every timed purchase does.
    /// </summary>
    public void buyFullTime()
    {
        if (PlayerPrefs.GetInt("fulldottime", 0) < 4)
        {
            coin = PlayerPrefs.GetInt("coin", 0);
            if ((PlayerPrefs.GetInt("coin", 0) - 200) >= 0)
            {
                PlayerPrefs.SetInt("coin", coin - 200);
                txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
                fullTime++;
                if (fullTime == 4)
                {
                    imgRedTime[0].gameObject.SetActive(false);
                    imgGreenTime[0].gameObject.SetActive(true);
                }
                else
                {
                    imgRedTime[0].gameObject.SetActive(true);
                    imgGreenTime[0].gameObject.SetActive(false);
                }
                PlayerPrefs.SetInt("fulldottime", fullTime);
                PlayerPrefs.Save();
            }
            else
            {
                panelNoCoin.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);          
        }

        mainController.settxtpowerup();
        mainController.manageBtnStartTime();
    }

    /// <summary>
    /// Timed double score at 100 coins with cap 4 and timed marker 1.
    /// </summary>
    public void buyDblTime()
    {
        if (PlayerPrefs.GetInt("dbltime", 0) < 4)
        {
            coin = PlayerPrefs.GetInt("coin", 0);
            if ((PlayerPrefs.GetInt("coin", 0) - 100) >= 0)
            {
                PlayerPrefs.SetInt("coin", coin - 100);
                txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
                doubleTime++;
                if (doubleTime == 4)
                {
                    imgRedTime[1].gameObject.SetActive(false);
                    imgGreenTime[1].gameObject.SetActive(true);
                }
                else
                {
                    imgRedTime[1].gameObject.SetActive(true);
                    imgGreenTime[1].gameObject.SetActive(false);
                }
                PlayerPrefs.SetInt("dbltime", doubleTime);
                PlayerPrefs.Save();
            }
            else
            {
                panelNoCoin.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }

        mainController.settxtpowerup();
        mainController.manageBtnStartTime();
    }

    /// <summary>
    /// Costs 300 coins. The cap check here is below 3, and the green marker appears at that cap, 3.
    /// It uses timed marker index 2.
    /// </summary>
    public void buyIncTime()
    {
        // Example: with "inctime" 2, a counter of 2 and 300 coins, the balance becomes 0, the
        // counter becomes 3, green shows and 3 is stored. The next call reads 3 and shows the
        // warning.
        if (PlayerPrefs.GetInt("inctime", 0) < 3)
        {
            coin = PlayerPrefs.GetInt("coin", 0);
            if ((PlayerPrefs.GetInt("coin", 0) - 300) >= 0)
            {
                PlayerPrefs.SetInt("coin", coin - 300);
                txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
                incraseTime++;
                if (incraseTime == 3)
                {
                    imgRedTime[2].gameObject.SetActive(false);
                    imgGreenTime[2].gameObject.SetActive(true);
                }
                else
                {
                    imgRedTime[2].gameObject.SetActive(true);
                    imgGreenTime[2].gameObject.SetActive(false);
                }
                PlayerPrefs.SetInt("inctime", incraseTime);
                PlayerPrefs.Save();
            }
            else
            {
                panelNoCoin.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }

        mainController.settxtpowerup();
        mainController.manageBtnStartTime();
    }

    /// <summary>
    /// Timed decrease at 150 coins with cap 4 and timed marker index 3.
    /// </summary>
    public void buyDecTime()
    {
        if (PlayerPrefs.GetInt("dectime", 0) < 4)
        {
            coin = PlayerPrefs.GetInt("coin", 0);
            if ((PlayerPrefs.GetInt("coin", 0) - 150) >= 0)
            {
                PlayerPrefs.SetInt("coin", coin - 150);
                txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
                decTime++;
                if (decTime == 4)
                {
                    imgRedTime[3].gameObject.SetActive(false);
                    imgGreenTime[3].gameObject.SetActive(true);
                }
                else
                {
                    imgRedTime[3].gameObject.SetActive(true);
                    imgGreenTime[3].gameObject.SetActive(false);
                }
                PlayerPrefs.SetInt("dectime", decTime);
                PlayerPrefs.Save();
            }
            else
            {
                panelNoCoin.gameObject.SetActive(true);
            }
        }
        else
        {
            panelWarningPowerUp.gameObject.SetActive(true);
        }

        mainController.settxtpowerup();
        mainController.manageBtnStartTime();
    }
}
