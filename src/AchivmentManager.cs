using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The menu's achievements screen. Each achievement of achivmenPlay gets its row, by id, with its
/// state from "questGet" + id: 0 locked, 1 earned, 2 coins collected (row hidden).
/// </summary>
public class AchivmentManager : MonoBehaviour
{
    public static AchivmentManager Instance;

    // Shown by Achivment.EarnAchivment when an achievement is earned on this screen.
    public GameObject ahcivmentgetPrefab;
    public GameObject panelAchivment;
    public AchivmenPlay achivmenPlay;

    public GameObject[] achivmentRow = new GameObject[35];
    public Text[] txtTitle = new Text[35];
    public Text[] txtCoinAchivment = new Text[35];
    public Text txtCoin;

    public Dictionary<int, Achivment> achivments = new Dictionary<int, Achivment>();
    private int idEarn;

    void Awake()
    {
        Instance = this;
    }

    public void openPanelAchivment()
    {
        panelAchivment.gameObject.SetActive(true);
        achivments.Clear();
        foreach (KeyValuePair<int, Achivment> item in achivmenPlay.achivments)
        {
            int id = item.Key;
            Achivment a = new Achivment(id, item.Value.Name, PlayerPrefs.GetInt("questGet" + id, 0), item.Value.Coin, achivmentRow[id]);
            achivments.Add(id, a);
            txtTitle[id].text = Fa.faConvert(a.Name);
            txtCoinAchivment[id].text = a.Coin.ToString();
            achivmentRow[id].gameObject.SetActive(a.Unlocked != 2);
        }

        // The menu keeps these counters: "achivment3" counts the balls bought in BallStore, and
        // RankingController sets "achivment18" and "achivment26".
        if (PlayerPrefs.GetInt("achivment3", 0) >= 5)
        {
            earnAchivment(3);
        }
        if (PlayerPrefs.GetInt("achivment18", 0) == 1)
        {
            earnAchivment(18);
        }
        if (PlayerPrefs.GetInt("achivment26", 0) == 1)
        {
            earnAchivment(26);
        }
    }

    private void earnAchivment(int id)
    {
        if (achivments[id].EarnAchivment())
        {
            idEarn = id;
            PlayerPrefs.SetInt("questGet" + id, 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Called by a row's collect button. Only an earned achievement (1) pays its coins, once.
    /// </summary>
    public void getCoinAchivment(int id)
    {
        if (achivments[id].GetCoinAchivment())
        {
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + achivments[id].Coin);
            PlayerPrefs.SetInt("questGet" + id, 2);
            PlayerPrefs.Save();
            txtCoin.text = PlayerPrefs.GetInt("coin", 0).ToString();
        }
    }

    // Called by the collect button of ahcivmentgetPrefab, for the achievement it was shown for.
    public void getCoinEarn()
    {
        getCoinAchivment(idEarn);
    }
}
