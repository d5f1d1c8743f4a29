/*
 * Holds one achievement's id, title, coin reward, linked GameObject and an integer state.
 * EarnAchivment moves the state from 0 to 1, and GetCoinAchivment moves it from 1 to 2. Each call
 * returns false and changes nothing when the state is not the one it expects.
 */
using UnityEngine;
using System;

public class Achivment {

    int id;
    string name;
    /// <summary>
    /// 0 locked, 1 earned, 2 coins collected; AchivmenPlay also saves this value in PlayerPrefs.
    /// </summary>
    int unlocked;
    int coin;
    GameObject achivmentRef;


    public Achivment(int id, string name, int unlocked, int coin, GameObject achivRef)
    {
        this.id = id;
        this.name = name;
        this.unlocked = unlocked;
        this.coin = coin;
        achivmentRef = achivRef;
    }

    public String Name
    {
        set
        {
            name = value;
        }

        get
        {
            return name;
        }
    }

    public int Unlocked
    {
        set
        {
            unlocked = value;
        }

        get
        {
            return unlocked;
        }
    }

    public int Coin
    {
        set
        {
            coin = value;
        }

        get
        {
            return coin;
        }
    }

    public bool EarnAchivment()
    {
        if (unlocked == 0)
        {
            achivmentRef.gameObject.SetActive(false);
            // Swaps the linked object for the shared prefab held by AchivmentManager.Instance and
            // shows that prefab instead.
            achivmentRef = AchivmentManager.Instance.ahcivmentgetPrefab;
            achivmentRef.gameObject.SetActive(true);
            unlocked = 1;
            return true;
        }
        return false;
    }

    public bool GetCoinAchivment()
    {
        if (unlocked == 1)
        {
            achivmentRef.gameObject.SetActive(false);
            unlocked = 2;
            return true;
        }
        return false;
    }

}
