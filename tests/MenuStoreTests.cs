// The main menu's start, sound, ball store, power-up shop, free coins and coins for videos (jobs 1-6).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;
using Fa = System.Collections.Fa;

/// <summary>
/// Coin reads the saved balance itself rather than any label, so each check is against what was
/// stored.
/// </summary>
public class MenuStoreTests : GameTest
{
    /// <summary>
    /// Expected labels go through Fa.faConvert, as the UI text does, so they compare equal. Muted
    /// and SoundOn are the sound button's two states.
    /// </summary>
    static readonly string Muted = Fa.faConvert("صدا : غیرفعال"), SoundOn = Fa.faConvert("صدا : فعال");
    /// <summary>
    /// Later is the store label while every free-coin video slot is resting, and Free is the label
    /// once a slot is open again.
    /// </summary>
    static readonly string Later = Fa.faConvert("تا دقایقی دیگر..."), Free = Fa.faConvert("رایگان");

    /// A new start of the game: only what was saved is read again.
    static void Restart() { Engine.Reset(); PlayerPrefs.Load(); Load("MainMenu"); }

    static int Coin { get { return PlayerPrefs.GetInt("coin"); } }

    [Fact]
    public void SplashOpensTheMenuWhereTheFirstRunsHelpStartsTheTutorial()
    {
        Load("Splash");
        // At 0.3 s the splash is still up and by 0.7 s the menu has loaded, so the switch happens
        // between those two times.
        Tick(0.3f);
        Assert.Equal("Splash", Engine.ActiveScene);
        Tick(0.4f);
        Assert.Equal("MainMenu", Engine.ActiveScene);
        // Entering the menu is saved at once, so the game counts as entered before any tutorial
        // step.
        Assert.Equal(1, PlayerPrefs.GetInt("enterToGame"));
        Assert.True(Find<MainSecneHelp>().HelpPanel.activeSelf);

        Tap("MainSecneHelp.enterToHelpSecne");
        Tap("MainController.startGame");
        Tick(1);
        Assert.Equal("GamePlay", Engine.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("inHelpScene"));
        Assert.Equal("", Find<GameScript>().animStartRound.state);   // no round intro: the tutorial leads

        // On a second start, reading the flags saved by the first, the help panel stays closed.
        Restart();
        Assert.False(Find<MainSecneHelp>().HelpPanel.activeSelf);
    }

    [Fact]
    public void MuteIsStoredShownAndHoldsOnTheNextStartAndTheButtonsPlayTheirSounds()
    {
        Load("MainMenu");
        AudioSetting audio = Find<AudioSetting>();
        Assert.Equal(SoundOn, audio.activeText.text);
        Tap("AudioSetting.change");
        Assert.Equal(1, PlayerPrefs.GetInt("mute"));
        Assert.Equal(Muted, audio.activeText.text);

        Restart();
        audio = Find<AudioSetting>();
        Assert.Equal(Muted, audio.activeText.text);
        // The saved mute is applied to the audio mixer on start, not only written into the label.
        Assert.Same(audio.mute, AudioMixerSnapshot.current);
        Tap("AudioSetting.change");
        Assert.Equal(0, PlayerPrefs.GetInt("mute"));
        Assert.Equal(SoundOn, audio.activeText.text);
        Assert.Same(audio.unmute, AudioMixerSnapshot.current);

        // All three buttons are tapped before any check, so the asserts show that each plays its
        // own clip on its own source without cutting off another.
        AudioBtn buttons = Find<AudioBtn>();
        Tap("AudioBtn.playClipClose");
        Tap("AudioBtn.playClipClick");
        Tap("AudioBtn.playClipTabChange");
        Assert.True(buttons.audioSource.isPlaying && buttons.audioSource.clip == buttons.audioClipClose);
        Assert.True(buttons.audioSourceClick.isPlaying && buttons.audioSourceClick.clip == buttons.audioClipClick);
        Assert.True(buttons.audioSourceTabChange.isPlaying && buttons.audioSourceTabChange.clip == buttons.audioClipTabChange);
    }

    [Fact]
    public void ABallBoughtWithCoinsIsSelectedIntoPlay()
    {
        // 2500 covers ball 5's price, while 1999 in a later test does not.
        PlayerPrefs.SetInt("coin", 2500);
        Load("MainMenu");
        BallStore store = Find<BallStore>();
        // countBuyBall takes the ball number as text, counting from 1, so ball 5 is index 4 in
        // every store array.
        Tap("BallStore.countBuyBall", "5");
        Assert.Equal(store.priceBall[4], store.txtCoinPanelInformation.text);
        Assert.StartsWith(store.addScore[4] + " ", store.txtInformationPanelInfo.text);
        Assert.Same(store.sprSelectBall[4], store.imgInformationPanel.sprite);
        Assert.True(store.btnBuyInfo.gameObject.activeSelf && !store.btnSelectInfo.gameObject.activeSelf);

        Tap("BallStore.buyBall");
        // Prices are kept as text, so the paid amount is parsed from the same entry the panel
        // shows.
        int paid = int.Parse(store.priceBall[4]);
        Assert.Equal(2500 - paid, Coin);
        Assert.Equal((2500 - paid).ToString(), store.txtCoin.text);
        Assert.True(store.btnSelect[4].gameObject.activeSelf && !store.btnSale[4].gameObject.activeSelf);
        Assert.True(store.btnSelectInfo.gameObject.activeSelf);

        // With "0" the ball open in the information panel is selected, here ball 5, and its score
        // bonus is saved with it.
        Tap("BallStore.selectBall", "0");
        Assert.Equal(5, PlayerPrefs.GetInt("numBall"));
        Assert.Equal(store.addScore[4], PlayerPrefs.GetInt("scoreBall"));
        // The white overlay of the chosen ball is hidden.
        Assert.False(store.imgWhite[4].gameObject.activeSelf);
    }

    [Fact]
    public void BallFourIsPaidWithAVideoAndAnUnownedBallIsNotSelected()
    {
        PlayerPrefs.SetInt("coin", 100);
        Load("MainMenu");
        BallStore store = Find<BallStore>();
        Tap("BallStore.countBuyBall", "4");
        // Ball 4 shows the video icon instead of the coin icon, so buying it plays a video.
        Assert.True(store.imgVideo.activeSelf && !store.imgCoin.activeSelf);
        Tap("BallStore.buyBall");
        // Nine seconds lets the video finish and its reward be saved.
        Tick(9);
        Assert.Equal(1, PlayerPrefs.GetInt("getBall4"));
        Assert.Equal(100, Coin);
        Assert.True(store.btnSelect[3].gameObject.activeSelf && !store.btnSale[3].gameObject.activeSelf);
        Assert.True(store.btnSelectInfo.gameObject.activeSelf && !store.btnBuyInfo.gameObject.activeSelf);

        // Ball 6 is not owned, so selecting it leaves numBall at 1.
        Tap("BallStore.selectBall", "6");
        Assert.Equal(1, PlayerPrefs.GetInt("numBall"));
        Tap("BallStore.selectBall", "4");
        Assert.Equal(4, PlayerPrefs.GetInt("numBall"));
        Assert.Equal(store.addScore[3], PlayerPrefs.GetInt("scoreBall"));
    }

    [Fact]
    public void ABallCostingMoreThanTheBalanceShowsTheNoCoinPanel()
    {
        // 1999 is below ball 5's price, which the earlier test pays from 2500.
        PlayerPrefs.SetInt("coin", 1999);
        Load("MainMenu");
        BallStore store = Find<BallStore>();
        Tap("BallStore.countBuyBall", "5");
        Tap("BallStore.buyBall");
        Assert.True(store.panelNoCoin.activeSelf);
        Assert.Equal(1999, Coin);
        // Nothing is bought: the ball stays unowned and its sale button stays shown.
        Assert.Equal(0, PlayerPrefs.GetInt("getBall5"));
        Assert.True(store.btnSale[4].gameObject.activeSelf);
    }

    [Fact]
    public void EachPowerUpCostsItsPriceAndAddsOneToTheStoredCount()
    {
        // The starting counts of 2 and 1 prove that the labels show the stored counts and not
        // zero.
        PlayerPrefs.SetInt("coin", 2000);
        PlayerPrefs.SetInt("fulldot", 2);
        PlayerPrefs.SetInt("dectime", 1);
        Load("MainMenu");
        MainController mc = Find<MainController>();
        Assert.Equal("2", mc.txtnumfull.text);
        Assert.Equal("1", mc.txtNumDecTime.text);
        Assert.Equal("2000", mc.txtcoin.text);
        // Only power-ups with a stored count above zero have an enabled button: full dot and the
        // dec-time one here.
        Assert.True(mc.btnFullDot.interactable && mc.btnDecTime.interactable);
        Assert.False(mc.btnReduce.interactable || mc.btnIncTime.interactable);

        // Each row holds the tap, the saved key, the price and the count label. The prices add up
        // to 1200, leaving 800 of the 2000.
        var items = new (string buy, string key, int price, Text label)[]
        {
            ("buyFullClick", "fulldot", 200, mc.txtnumfull), ("buyDecDisClick", "decdis", 150, mc.txtnumdec),
            ("buyDoubleClick", "doublescore", 100, mc.txtnumdbl), ("buyFullTimeClick", "fulldottime", 200, mc.txtNumFullTime),
            ("buyDoubleTimeClick", "dbltime", 100, mc.txtNumDblTime), ("buyIncTimeClick", "inctime", 300, mc.txtNumIncTime),
            ("buyDecDisTimeClick", "dectime", 150, mc.txtNumDecTime),
        };
        int coin = 2000;
        foreach (var item in items)
        {
            // The expected count is read before the tap, so the seeded 2 and 1 are followed to 3
            // and 2.
            int count = PlayerPrefs.GetInt(item.key) + 1;
            Tap("PowerUp." + item.buy);
            coin -= item.price;
            Assert.Equal(count, PlayerPrefs.GetInt(item.key));
            Assert.Equal(count.ToString(), item.label.text);
            Assert.Equal(coin, Coin);
            Assert.Equal(coin.ToString(), mc.txtcoin.text);
        }
        // After the loop every power-up has at least one, so buttons disabled at the start are now
        // enabled.
        Assert.True(mc.btnReduce.interactable && mc.btnDuoble.interactable && mc.btnFullTime.interactable);
        Assert.True(mc.btnDblTime.interactable && mc.btnIncTime.interactable);
    }

    [Fact]
    public void APowerUpAtItsCapShowsTheWarningAndOneBeyondTheBalanceTheNoCoinPanel()
    {
        // Full dot at 4 and inc time at 3 are their caps, so a buy is refused before any coin
        // check.
        PlayerPrefs.SetInt("coin", 100);
        PlayerPrefs.SetInt("fulldot", 4);
        PlayerPrefs.SetInt("inctime", 3);
        Load("MainMenu");
        PowerUp shop = Find<PowerUp>();
        Tap("PowerUp.buyFullClick");
        Assert.True(shop.panelWarningPowerUp.activeSelf);
        // The warning is closed by hand, so the second tap must open it again itself.
        shop.panelWarningPowerUp.SetActive(false);
        Tap("PowerUp.buyIncTimeClick");
        Assert.True(shop.panelWarningPowerUp.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("fulldot"));
        Assert.Equal(3, PlayerPrefs.GetInt("inctime"));
        Assert.Equal(100, Coin);

        // The first double score costs 100 and empties the balance, so only the second tap meets
        // the no-coin panel.
        Tap("PowerUp.buyDoubleClick");
        Assert.False(shop.panelNoCoin.activeSelf);
        Tap("PowerUp.buyDoubleClick");
        Assert.True(shop.panelNoCoin.activeSelf);
        Assert.Equal(0, Coin);
        Assert.Equal(1, PlayerPrefs.GetInt("doublescore"));
    }

    [Fact]
    public void WithItsVideoFlagSetAPowerUpIsPaidWithAVideo()
    {
        PlayerPrefs.SetInt("coin", 500);
        PlayerPrefs.SetInt("inctime", 1);
        Load("MainMenu");
        MainController mc = Find<MainController>();
        // The video flag is set on the controller directly, which switches inc time's price from
        // coins to a video.
        mc.videoActiveIncTime = true;
        Tap("PowerUp.buyIncTimeClick");
        Tick(9);
        Assert.Equal(2, PlayerPrefs.GetInt("inctime"));
        Assert.Equal("2", mc.txtNumIncTime.text);
        Assert.Equal(500, Coin);
    }

    [Fact]
    public void AnAdThatFailsToLoadShowsTheErrorPanelAndGivesNothing()
    {
        // Every ad load now fails as if there were no internet.
        TaplighInterface.LoadError = LoadErrorStatus.NO_INTERNET_ACCSSES;
        Load("MainMenu");
        TaplighScript video = Find<TaplighScript>();
        // Full dot is switched to video, and ball 4 is opened, whose price is a video. That gives
        // three video paths.
        Find<MainController>().videoActiveFullDot = true;
        Tap("BallStore.countBuyBall", "4");
        foreach (string buy in new[] { "PowerUp.buyFullClick", "BallStore.buyBall", "TaplighScript.BtnTaplighFreeCoin" })
        {
            Tap(buy);
            Tick(9);
            Assert.True(video.panelError.activeSelf, buy);
            Assert.False(video.panelWait.activeSelf);
            // The error panel is closed between paths, so each path must open it itself.
            video.panelError.SetActive(false);
        }
        Assert.Equal(0, Coin);
        Assert.Equal(0, PlayerPrefs.GetInt("fulldot"));
        Assert.Equal(0, PlayerPrefs.GetInt("getBall4"));
        Assert.Equal(0, PlayerPrefs.GetInt("freecoin1"));
    }

    [Fact]
    public void FollowingPaysOnceOpensThePageAndTheStoreShowsJoinedAndTheServersPrices()
    {
        PlayerPrefs.SetInt("coin", 10);
        Load("MainMenu");
        TextCore store = Find<TextCore>();
        // Before joining, store slots 6 and 7 show their follow rewards of 150 and 100 coins.
        Assert.Equal(Fa.faConvert("150 سکه"), store.txtpstore[6].text);
        Assert.Equal(Fa.faConvert("100 سکه"), store.txtpstore[7].text);
        // A second tap still opens the page but pays nothing: 10 + 150 + 100 = 260.
        Tap("FreeCoinScript.btnInstaFunc");
        Tap("FreeCoinScript.btnInstaFunc");
        Tap("FreeCoinScript.btnTelegramFunc");
        Assert.Equal(260, Coin);
        Assert.Equal("260", Find<FreeCoinScript>().Coin.text);
        Assert.Equal(new[] { "https://www.instagram.com/examplegamestudio/", "https://www.instagram.com/examplegamestudio/",
            "https://t.me/example_game_studio" }, Application.OpenedUrls);

        // The update button only opens a notice, and each of its two choices starts its own
        // download route.
        Tap("FreeCoinScript.btnUpdateFunc");
        Assert.True(Find<FreeCoinScript>().panelNoticeUpdate.activeSelf);
        Tap("FreeCoinScript.updateCafe");
        Tap("FreeCoinScript.updateDirect");
        Assert.Contains("bazaar://details?id=ir.valnodex.BasketballKhiabani", AndroidDevice.Activities[0]);
        Assert.Equal("https://apps.example/APK/Basketball.apk", Application.OpenedUrls[3]);

        // After a restart both follow slots show the joined label, and slots 1 to 5 show the
        // prices served.
        Restart();
        store = Find<TextCore>();
        Assert.Equal(Fa.faConvert("عضویت"), store.txtpstore[6].text);
        Assert.Equal(Fa.faConvert("عضویت"), store.txtpstore[7].text);
        Assert.Equal(new[] { "1000", "4000", "10000", "25000", "60000" }, new[] { 1, 2, 3, 4, 5 }.Select(i => store.txtpstore[i].text));
    }

    [Fact]
    public void ThreeFreeVideosPayTheirRollsThenRestEvenOverARestart()
    {
        PlayerPrefs.SetInt("isHelpSceneShow", 2);   // past the first starts: the rests are restored
        Load("MainMenu");
        TaplighScript video = Find<TaplighScript>();
        UnityEngine.Random.InitState(1);   // the rolls after each video: 46, 87, 66
        // The first video pays 60 and each later one pays the roll drawn after the one before: 60,
        // then 106 with 46, then 193 with 87.
        int[] totals = { 60, 60 + 46, 60 + 46 + 87 };
        for (int slot = 1; slot <= 3; slot++)
        {
            Tap("TaplighScript.BtnTaplighFreeCoin");
            // The first video needs 11 s to load and play, and later ones 3 s.
            Tick(slot == 1 ? 11 : 3);
            Assert.Equal(totals[slot - 1], Coin);
            Assert.Equal(1, PlayerPrefs.GetInt("freecoin" + slot));
        }
        Assert.Equal("193", Find<MainController>().txtcoin.text);
        // The button already offers the next roll, 66, though no slot is free to pay it.
        Assert.Equal(Fa.faConvert(" سکه") + 66, video.txtBtnFreeCoin.text);
        // A fourth tap, with all three slots resting, pays nothing and disables the button.
        Tap("TaplighScript.BtnTaplighFreeCoin");
        Tick(3);
        Assert.Equal(Later, video.txtpstore.text);
        Assert.False(video.btnfreecoinvideo.interactable);
        Assert.Equal(193, Coin);

        Restart();
        // Two seconds lets the start restore the saved rests, so the store still shows them after
        // the restart.
        Tick(2);
        Assert.Equal(Later, Find<TaplighScript>().txtpstore.text);
        Assert.Equal(Fa.faConvert(" سکه") + 66, Find<TextCore>().txtpstore[0].text);
        Assert.Equal(1, PlayerPrefs.GetInt("freecoin1"));
    }

    [Fact]
    public void RestsAreRestoredOnStartAndASlotIsFreedWhenItsRestEnds()
    {
        // Slot 1's rest ends 3 s from now, and slots 2 and 3 rest for four hours.
        DateTime soon = DateTime.Now.AddSeconds(3), later = DateTime.Now.AddHours(4);
        PlayerPrefs.SetInt("isHelpSceneShow", 2);
        for (int slot = 1; slot <= 3; slot++)
        {
            DateTime end = slot == 1 ? soon : later;
            PlayerPrefs.SetInt("freecoin" + slot, 1);
            // A rest's end is saved as year, month, day, hour, minute and second joined by commas.
            PlayerPrefs.SetString("videofreecoin" + slot, end.Year + "," + end.Month + "," + end.Day + "," + end.Hour + "," + end.Minute + "," + end.Second);
        }
        Load("MainMenu");
        TaplighScript video = Find<TaplighScript>();
        // One second in, all three slots are restored as resting.
        Tick(1);
        Assert.Equal(Later, video.txtpstore.text);
        Assert.False(video.btnfreecoinvideo.interactable);
        // By about 5 s slot 1's end has passed, so its flag is cleared and the button opens, while
        // slot 2 still rests.
        Tick(4);
        Assert.Equal(0, PlayerPrefs.GetInt("freecoin1"));
        Assert.Equal(1, PlayerPrefs.GetInt("freecoin2"));
        Assert.Equal(Free, video.txtpstore.text);
        Assert.True(video.btnfreecoinvideo.interactable);
    }

    // Past the first starts the rested coin video offers the first step; a new player's step
    // button starts from it too.
    [Theory]
    [InlineData(2)]
    [InlineData(0)]
    public void TheVideoStepsPayTwentyThirtyAndFiftyInTurn(int helpSceneShow)
    {
        // With 2 the step panel opens on start, and with 0 it stays closed though its button still
        // pays.
        PlayerPrefs.SetInt("isHelpSceneShow", helpSceneShow);
        Load("MainMenu");
        TaplighScript video = Find<TaplighScript>();
        Tick(0.1f);
        Assert.Equal(helpSceneShow == 2, video.panelVideo.activeSelf);
        // Steps pay 20, 30 and 50, giving running totals of 20, 50 and 100.
        foreach (int total in new[] { 20, 50, 100 })
        {
            Tap("TaplighScript.BtnTaplighVideoStep");
            Tick(9);
            Assert.Equal(total, Coin);
        }
        // After the third step the panel closes, and a fourth tap pays nothing.
        Assert.False(video.panelVideo.activeSelf);
        Tap("TaplighScript.BtnTaplighVideoStep");
        Tick(9);
        Assert.Equal(100, Coin);
    }
}
