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
        LoginScript login = Add<LoginScript>("LoginScript");
        Add<AchivmenPlay>("AchivmenPlay").visualAchivment = Popup();
        Add<AchivmentManager>("AchivmentManager");
        new GameObject("EarnCanvas");
        Engine.Wire();
        // The name panel is one panel; the online buttons wait for the sign-in, as in the Inspector.
        Object.FindObjectOfType<MainController>().panelUser = login.panelUser;
        login.btnDefault.interactable = login.btnPro.interactable = login.btnTop.interactable = false;
        // The video's ball-4 buttons are the store's own, and the video panel is one panel.
        TaplighScript video = store.taplighScritp;
        video.btnBuyBall4 = store.btnSale[3].gameObject;
        video.btnSelectBall4 = store.btnSelect[3].gameObject;
        video.btnBuyBall4Panel = store.btnBuyInfo.gameObject;
        video.btnSelectBall4Panel = store.btnSelectInfo.gameObject;
        videoCoinFreeScript rests = Object.FindObjectOfType<videoCoinFreeScript>();
        rests.panelVideo = video.panelVideo;
        rests.txtPanelVideo = video.txtPanelVideo;
    }

    /// The achievement popup prefab, with a Text as its first child.
    static GameObject Popup()
    {
        GameObject popup = new GameObject("AchivmentPopup");
        Add<Text>("Title").transform.SetParent(popup.transform);
        return Engine.Prefab(popup);
    }
}
