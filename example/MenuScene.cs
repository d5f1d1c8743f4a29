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
        // The ranking's Start sends the player's scores before the menu's flags open a ranking.
        Add<RankingController>("RankingController");
        MainController main = Add<MainController>("MainController");
        Add<MainSecneHelp>("MainSecneHelp");
        Add<AudioSetting>("AudioSetting");
        Add<AudioBtn>("AudioBtn");
        BallStore store = Add<BallStore>("BallStore");
        store.addScore = Enumerable.Range(0, 15).Select(i => i * 10).ToArray();
        store.priceBall = Enumerable.Range(0, 15).Select(i => (i * 500).ToString()).ToArray();
        store.sprSelectBall = new Sprite[15];
        PowerUp powerUp = Add<PowerUp>("PowerUp");
        FreeCoinScript freeCoin = Add<FreeCoinScript>("FreeCoinScript");
        Add<TextCore>("TextCore");
        Add<GetData>("GetData");
        TaplighScript video = Add<TaplighScript>("TaplighScript");
        Add<videoCoinFreeScript>("videoCoinFreeScript");
        Add<Appwall>("Appwall");
        Add<CheckInstallApp>("CheckInstallApp");
        Add<LocallAd>("LocallAd");
        Add<NotificationExample>("NotificationExample");
        LoginScript login = Add<LoginScript>("LoginScript");
        Add<AchivmenPlay>("AchivmenPlay").visualAchivment = Popup();
        // The one balance label on the screen, which every coin script updates.
        main.txtcoin = store.txtCoin = powerUp.txtCoin = freeCoin.Coin = video.Coin = Add<AchivmentManager>("AchivmentManager").txtCoin = Add<Text>("txtcoin");
        new GameObject("EarnCanvas");
        Engine.Wire();
        // The name panel is one panel; the online buttons wait for the sign-in, as in the Inspector.
        main.panelUser = login.panelUser;
        login.btnDefault.interactable = login.btnPro.interactable = login.btnTop.interactable = false;
        // The video's ball-4 buttons are the store's own, and the video panel is one panel.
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
