// The main menu scene: its scripts, the kept back-end object with the game's MatchScript, and the
// Inspector's numbers of the ball store.
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Backtory.Core;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void MainMenu()
    {
        Add<Camera>("Main Camera").tag = "MainCamera";
        if (GameObject.Find("BacktoryInitializeBehaviour") == null)
        {
            GameObject backtory = new GameObject("BacktoryInitializeBehaviour");
            Add<BacktoryInitializeBehaviour>(backtory);
            Add<MatchScript>(backtory);
        }
        Add<MainController>("MainController");
        Add<MainSecneHelp>("MainSecneHelp");
        Add<AudioSetting>("AudioSetting");
        Add<AudioBtn>("AudioBtn");
        BallStore store = Add<BallStore>("BallStore");
        store.addScore = Enumerable.Range(0, 15).Select(i => i * 10).ToArray();
        store.priceBall = Enumerable.Range(0, 15).Select(i => (i * 500).ToString()).ToArray();
        store.sprSelectBall = new Sprite[15];
        Add<PowerUp>("PowerUp");
        Add<FreeCoinScript>("FreeCoinScript");
        Add<TextCore>("TextCore");
        Add<GetData>("GetData");
        Add<TaplighScript>("TaplighScript");
        Add<videoCoinFreeScript>("videoCoinFreeScript");
        Add<RankingController>("RankingController");
        Add<Appwall>("Appwall");
        Add<CheckInstallApp>("CheckInstallApp");
        Add<LocallAd>("LocallAd");
        Add<NotificationExample>("NotificationExample");
        Add<LoginScript>("LoginScript");
        Add<AchivmenPlay>("AchivmenPlay").visualAchivment = Popup();
        Add<AchivmentManager>("AchivmentManager");
        new GameObject("EarnCanvas");
        Engine.Wire();
    }

    /// The achievement popup prefab, with a Text as its first child.
    static GameObject Popup()
    {
        GameObject popup = new GameObject("AchivmentPopup");
        Add<Text>("Title").transform.SetParent(popup.transform);
        return Engine.Prefab(popup);
    }
}
