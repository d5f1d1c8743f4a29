// Jobs 13 (online match, from the menu's MatchScript on the kept back-end object) and 21 (the
// online game), with the opponent played through the Backtory stand-in's host side.
using System.Linq;
using Backtory.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : GameTest
{
    static string Text(string name) { return Object(name).GetComponent<Text>().text; }

    /// <summary>
    /// Menu seeds the balance and a username and loads the menu, and the short tick lets its start
    /// run.
    /// </summary>
    static void Menu(int coin)
    {
        PlayerPrefs.SetInt("coin", coin);
        PlayerPrefs.SetString("username", "Sara");
        Load("MainMenu");
        Tick(0.1f);
    }

    /// Ali waits, the player asks for a tier 1 match and the names are exchanged.
    static void Matched(int coin)
    {
        Menu(coin);
        // The opponent waits before the request, so the search finds a player instead of falling
        // back to a bot.
        Player.Opponent("wait", "Ali");
        Tap("MatchScript.connectRealTime", "1");
        Tick(1);
        Player.Opponent("send", "name");
    }

    /// A matched online game run until its first ball is in play.
    static void LiveGame()
    {
        Matched(1000);
        // 21 s covers the name exchange, the scene load and the start countdown, until the first
        // ball is in play.
        Tick(21);
    }

    /// Shoots the ball in play into the basket; returns the points of a clean first basket.
    static int Basket()
    {
        float x = Object("BallOnline(Clone)").transform.position.x;
        Player.Drag(300, 200, 200, 100);
        Player.Touch("Net1");
        Player.Touch("Net2");
        // Points are the ball's horizontal position plus 550 + 70 + 130, truncated. For example, x
        // = -200 gives 550.
        return (int)(x + 550 + 70 + 130);
    }

    static BacktoryHost.ReceivedEvent LastSent(string message)
    {
        // LastSent returns the most recent message with that name sent to the opponent by anyone
        // else.
        return BacktoryHost.Received.Last(r => r.ToUserId == "opponent-Ali" && r.FromUserId != "opponent-Ali" && r.Message == message);
    }

    [Fact]
    public void WithNobodyWaitingABotGameStartsWithABotNameAndTakesTheStake()
    {
        Menu(1000);
        Tap("MatchScript.connectRealTime", "1");
        Assert.True(Shown("panelFindPlayer"));
        // With nobody waiting, a bot is chosen after a few seconds and its name is saved and shown
        // as the opponent.
        Tick(3.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("robat"));
        Assert.NotEqual("", Text("txtNamePlayer"));
        Assert.Equal(Text("txtNamePlayer"), PlayerPrefs.GetString("robatname"));
        Tick(5);
        Assert.Equal("GamePlayOnline", Engine.ActiveScene);
        // Loading the game takes the tier 1 stake of 300: 1000 becomes 700.
        Assert.Equal(700, PlayerPrefs.GetInt("coin"));
        Assert.Equal("700", Text("txtCoin"));
    }

    [Fact]
    public void AStakeAboveTheBalanceShowsTheNoCoinPanelAndNoMatch()
    {
        // 250 is below the 300 stake, so no search starts.
        Menu(250);
        Tap("MatchScript.connectRealTime", "1");
        Tick(10);
        Assert.True(Shown("panelNoCoin"));
        Assert.False(Shown("panelFindPlayer"));
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.Equal(250, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void TheServiceDownShowsTheErrorPanel()
    {
        // The failure flag is reset in finally so that later tests connect normally.
        BacktoryHost.RealtimeFails = true;
        try
        {
            Menu(1000);
            Tap("MatchScript.connectRealTime", "2");
            Tick(10);
            Assert.True(Shown("panelError"));
            Assert.False(Shown("panelFindPlayer"));
            Assert.NotEqual("", Text("txtPanelError"));
            Assert.Equal("MainMenu", Engine.ActiveScene);
            Assert.Equal(1000, PlayerPrefs.GetInt("coin"));
        }
        finally { BacktoryHost.RealtimeFails = false; }
    }

    [Fact]
    public void AWaitingPlayerIsMatchedTheNamesAreExchangedAndTheOnlineGameLoads()
    {
        Menu(1000);
        Player.Opponent("wait", "Ali");
        Tap("MatchScript.connectRealTime", "1");
        Tick(1);
        Assert.Equal("Sara", LastSent("Name").Data["username"]);
        // The opponent's name stays blank until their name message arrives.
        Assert.Equal("", Text("txtNamePlayer"));
        Player.Opponent("send", "name");
        Tick(1);
        Assert.Equal("Ali", Text("txtNamePlayer"));
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Tick(5);
        Assert.Equal("GamePlayOnline", Engine.ActiveScene);
        Assert.Equal(0, PlayerPrefs.GetInt("robat"));
    }

    [Theory]
    [InlineData(-100, 1300, 60)]
    [InlineData(0, 1000, 30)]
    [InlineData(100, 700, 0)]
    public void ABasketIsSentToTheOpponentAndTheResultPaysWinDrawOrNothing(int opponentLead, int coin, int cup)
    {
        LiveGame();
        // Of the 300 stake, a win returns 600 (1300) with 60 cups, a draw returns 300 (1000) with
        // 30 cups, and a loss returns nothing.
        Assert.Equal(700, PlayerPrefs.GetInt("coin"));
        int points = Basket();
        Assert.Equal(points.ToString(), Text("txtScoreMe"));
        // The score goes out about 2 s after the basket, numbered as the first.
        Tick(2.1f);
        Assert.Equal(points.ToString(), LastSent("Score").Data["score"]);
        Assert.Equal("1", LastSent("Score").Data["num"]);
        // The main menu button stays locked until the result is settled.
        Assert.False(Object("btnMainMenu").GetComponent<Button>().interactable);

        string theirs = (points + opponentLead).ToString();
        Player.Opponent("send", "score", theirs, "time", "0");
        Tick(3);
        Assert.Equal(theirs, Find<ScoreScriptOnline>().txtScorePlayer.text);
        Assert.Equal("Ali", Find<ScoreScriptOnline>().txtUserPlayer.text);
        Assert.Equal(coin, PlayerPrefs.GetInt("coin"));
        Assert.Equal(cup, PlayerPrefs.GetInt("cup"));
        Assert.True(Object("btnMainMenu").GetComponent<Button>().interactable);
        Assert.True(Object("btnReload").GetComponent<Button>().interactable);
    }

    [Fact]
    public void AnOpponentWhoLeavesEndsTheMatchOnTheScoresAndReloadPlaysAgain()
    {
        LiveGame();
        Basket();
        // An opponent leaving counts as a win for the player.
        Player.Opponent("leave");
        Tick(1);
        Assert.Equal(1300, PlayerPrefs.GetInt("coin"));
        Assert.Equal(60, PlayerPrefs.GetInt("cup"));

        // Reload goes through the menu search and then back to the online scene, never the offline
        // one, taking a new stake: 1300 - 300 = 1000.
        Tap("GameScriptOnline.Restart");
        Tick(2);
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.True(Shown("panelFindPlayer"));
        Tick(10);
        Assert.Equal("GamePlayOnline", Engine.ActiveScene);
        Assert.DoesNotContain("scene: GamePlay", Engine.Printed);
        Assert.Equal(1000, PlayerPrefs.GetInt("coin"));
    }

    [Theory]
    [InlineData(true, 700, 0)]
    [InlineData(false, 1300, 60)]
    public void WhoeverPausesForfeits(bool playerPauses, int coin, int cup)
    {
        LiveGame();
        Basket();
        // Home pauses the player, and a time of 100000 is what marks a pause in a score message.
        if (playerPauses) Player.Key(KeyCode.Home);
        else Player.Opponent("send", "score", "5000", "time", "100000");
        Tick(1);
        if (playerPauses) Assert.Equal("100000", LastSent("Score").Data["time"]);
        Assert.Equal(coin, PlayerPrefs.GetInt("coin"));
        Assert.Equal(cup, PlayerPrefs.GetInt("cup"));
        Assert.True(Object("btnMainMenu").GetComponent<Button>().interactable);
    }

    [Theory]
    [InlineData(40)]   // a basket, and the bot has scored by then
    [InlineData(19)]   // before the first ball and the bot's first basket
    public void HomeInABotGameForfeitsToTheBotsScore(float wait)
    {
        Menu(1000);
        // Seed 2 picks a bot that wins its match.
        Random.InitState(2);   // the bot that wins
        Tap("MatchScript.connectRealTime", "1");
        Tick(wait);
        // At 40 s a ball is in play, and at 19 s none is yet.
        if (wait > 19) Basket();
        Player.Key(KeyCode.Home);
        Tick(1);
        // A forfeit to the bot leaves the player's own score at 0.
        Assert.Equal("0", Text("txtScoreMe"));
        Assert.Equal(700, PlayerPrefs.GetInt("coin"));
        Assert.Equal(0, PlayerPrefs.GetInt("cup"));
        Assert.True(Object("btnMainMenu").GetComponent<Button>().interactable);
    }

    [Fact]
    public void DoubleBoughtBeforeTheStartDoublesOneBasketAndTooFewCoinsRefuseMove()
    {
        Matched(800);
        Tick(8);
        Tap("GameScriptOnline.buyDouble");
        Tap("GameScriptOnline.buyMove");
        Assert.True(Shown("txtNoCoin"));
        // 800 less the 300 stake less the double leaves 200, too few for move.
        Assert.Equal(200, PlayerPrefs.GetInt("coin"));
        Assert.Equal("200", Text("txtCoin"));
        Assert.True(Object("btnDouble").GetComponent<Button>().interactable);
        // 14 s more brings the first ball into play.
        Tick(14);

        Tap("GameScriptOnline.useDouble");
        int first = Basket();
        Assert.Equal((2 * first).ToString(), Text("txtScoreMe"));
        Tick(2);
        Tap("GameScriptOnline.useDouble");
        float x = Object("BallOnline(Clone)").transform.position.x;
        Player.Drag(300, 200, 200, 100);
        Player.Touch("Net1");
        Player.Touch("Net2");
        // The second basket is not doubled, and its middle term is 140 instead of 70.
        Assert.Equal((2 * first + (int)(x + 550 + 140 + 130)).ToString(), Text("txtScoreMe"));
    }

    [Fact]
    public void TheBotPlaysToItsPresetResult()
    {
        Menu(1000);
        Random.InitState(2);
        Tap("MatchScript.connectRealTime", "1");
        Tick(9);
        // By 9 s the bot's preset result is saved.
        Assert.Equal(1, PlayerPrefs.GetInt("robatresult"));
        Tick(15);
        int points = Basket();
        // 90 s runs the match to its finish panel.
        Tick(90);
        Assert.True(Shown("panelFinish"));
        ScoreScriptOnline score = Find<ScoreScriptOnline>();
        Assert.True(int.Parse(score.txtScorePlayer.text) > points);
        // One shot and one basket give 100 %, and the gold accuracy mark is the player's only.
        Assert.Equal("100 %", Label(score.txtAccuracy));
        Assert.True(score.imgGoldAccMe.gameObject.activeSelf && !score.imgGoldAccPlayer.gameObject.activeSelf);
        Assert.Equal(700, PlayerPrefs.GetInt("coin"));
        Assert.Equal(0, PlayerPrefs.GetInt("cup"));
        Assert.True(Object("btnMainMenu").GetComponent<Button>().interactable);
    }
}
