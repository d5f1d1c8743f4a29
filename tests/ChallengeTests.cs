// Job 20: the challenge modes (Move, Dafe, Object) in the "GamePlayChallenge" scene.
using System.Collections; // Fa
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests : GameTest
{
    /// <summary>
    /// The getter calls Find on each read, so it follows the ChallengeShowScript of whatever scene
    /// is loaded at that moment.
    /// </summary>
    static ChallengeShowScript Clock { get { return Find<ChallengeShowScript>(); } }
    /// <summary>
    /// A ball counts as in play while an instantiated copy named BallChallenge(Clone) can be found.
    /// </summary>
    static bool BallInPlay { get { return Object("BallChallenge(Clone)") != null; } }

    /// A saved game in that mode with these coins, its scene loaded and run to its first ball.
    static void Challenge(string mode, int coin)
    {
        // Coins and the mode flag are written before the scene loads, so they are already there
        // when its scripts start.
        PlayerPrefs.SetInt("coin", coin);
        PlayerPrefs.SetInt(mode, 1);
        Load("GamePlayChallenge");
        Tick(5);
    }

    static void Basket()
    {
        // Net1 then Net2 is a ball going down through the net; the order matters, since Net2 first
        // is a ball coming up from below, which scores nothing in the core game.
        Player.Drag(300, 200, 200, 100);
        Player.Touch("Net1");
        Player.Touch("Net2");
    }

    /// Runs the frames until the clock has run out and the round has acted on it.
    static void RunOut()
    {
        // The 5000-frame cap ends the loop even if endtime never turns true, so the asserts that
        // follow report it instead of the test hanging; the extra 0.1 s lets the round act on the
        // end.
        for (int i = 0; i < 5000 && !Find<ChallengeGameScript>().endtime; i++) Engine.Frame();
        Tick(0.1f);
    }

    [Fact]
    public void TheClockRunsOutOneContinueFor500ThenTheFinishPanelAndTheBestKeptForTheMode()
    {
        // scoreDafe is set so the test can show that a Move round leaves another mode's best
        // alone.
        PlayerPrefs.SetInt("scoreMove", 100);
        PlayerPrefs.SetInt("scoreDafe", 50000);
        Challenge("Move", 1000);
        Assert.Equal("100", Label(Find<ChallengeGameScript>().txtBestScoreMenu));
        Assert.True(BallInPlay);
        float before = Clock.deltaTime;
        Basket();
        // A basket adds about two seconds: the clock must end above its earlier value plus
        // calcuteTime(2), less a margin of 10 in the clock's own units for the frames the shot
        // takes.
        Assert.True(Clock.deltaTime > before + Clock.calcuteTime(2) - 10);
        int score = int.Parse(Label(Find<ChallengeGameScript>().txtScore));
        Assert.True(score > 0);

        RunOut();
        // The first run-out offers a continue, not the finish panel, yet the score is already
        // saved as the Move best because it beats 100.
        Assert.True(Shown("panelResume"));
        Assert.False(Shown("panelFinishRound"));
        Assert.False(BallInPlay);
        Assert.Equal(score, PlayerPrefs.GetInt("scoreMove"));

        // Paying 500 of the 1000 coins restarts play with the clock refilled to at most
        // calcuteTime(15), with 100 allowed for the frames already passed.
        Tap("ChallengeGameScript.minuse500coin");
        Tick(1.5f);
        Assert.Equal(500, PlayerPrefs.GetInt("coin"));
        Assert.False(Shown("panelResume"));
        Assert.True(BallInPlay);
        Assert.InRange(Clock.deltaTime, Clock.calcuteTime(15) - 100, Clock.calcuteTime(15));

        // The count is taken before the second run-out; a larger count afterwards shows the finish
        // went through Video.php.
        int videos = Server.Count("Video.php");
        RunOut();
        Tick(3);
        Assert.True(Shown("panelFinishRound"));
        Assert.False(Shown("panelResume"));
        Assert.True(Server.Count("Video.php") > videos);
        // The second run-out ends the round without lowering the Move best, touching the Dafe best
        // or spending coins.
        Assert.Equal(score, PlayerPrefs.GetInt("scoreMove"));
        Assert.Equal(50000, PlayerPrefs.GetInt("scoreDafe"));
        Assert.Equal(500, PlayerPrefs.GetInt("coin"));

        // Restart goes by way of MainMenu, whose entry is in the printed log, and is back in
        // GamePlayChallenge within four seconds.
        Tap("ChallengeGameScript.Restart");
        Tick(4);
        Assert.Contains("scene: MainMenu", Engine.Printed);
        Assert.Equal("GamePlayChallenge", Engine.ActiveScene);
    }

    [Fact]
    public void ANewBestOpensItsRankingInTheMenuAtItsNewPlace()
    {
        Load("MainMenu");
        Tick(1);
        // The name is set from the menu first, so the finished round has a player to rank.
        Tap("MainController.setUsername", "chBest");
        Challenge("Move", 0);
        Basket();
        RunOut();
        // The 25 seconds pass with no answer to the continue offer, after which the finish panel
        // must be up.
        Tick(25);
        Assert.True(Shown("panelFinishRound"));
        Tap("ChallengeGameScript.openRankingObject");
        Tick(4);
        RankingController r = Find<RankingController>();
        Assert.True(Shown("panelRankingChallenge"));
        Assert.Equal((".1", Fa.faConvert("chBest")), (Label(r.txtRankChallenge[11]), Label(r.txtUsernameChallenge[0])));
    }

    [Fact]
    public void TheCountdownRunningOutSetsEndtimeAndIsFinishTime()
    {
        Challenge("Dafe", 0);
        ChallengeGameScript game = Find<ChallengeGameScript>();
        ChallengeScoreScript score = Find<ChallengeScoreScript>();
        Assert.False(game.endtime);
        int shown = int.MaxValue;   // the clock's seconds and hundredths, as one number
        for (int i = 0; i < 5000 && !game.endtime; i++)
        {
            Assert.False(score.isFinishTime);
            Engine.Frame();
            // The clock text with its colon removed is read as one number; each frame's must not
            // exceed the one before, so the countdown never goes up.
            int now = int.Parse(Label(Clock.chornometer).Replace(":", ""));
            Assert.True(now <= shown, now + " after " + shown);
            shown = now;
        }
        Assert.True(game.endtime);
        Assert.True(score.isFinishTime);
        // isFinishTime is set on the frame endtime turns true and cleared one frame later, when
        // the continue panel shows.
        Engine.Frame();
        Assert.False(score.isFinishTime);
        Assert.True(Shown("panelResume"));
        Assert.True(Clock.deltaTime <= 0);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WithTooFewCoinsTheContinueIsRefusedAndAVideoContinuesUnlessItFailsToLoad(bool adLoads)
    {
        PlayerPrefs.SetInt("YOUR_CONTINUE_ROUND_ZONE_ID", 1);   // ready in an earlier run of the game
        Challenge("Object", 300);
        // An Object round spawns one of four objects; any one of them passes.
        Assert.NotNull(Object("Object1(Clone)") ?? Object("Object2(Clone)") ?? Object("Object3(Clone)") ?? Object("Object4(Clone)"));
        RunOut();
        Tap("ChallengeGameScript.minuse500coin");
        // With 300 coins the 500-coin continue only shows panelNoCoin, takes nothing and leaves
        // the clock at zero or below.
        Assert.True(Shown("panelNoCoin"));
        Assert.Equal(300, PlayerPrefs.GetInt("coin"));
        Assert.True(Clock.deltaTime <= 0);

        if (!adLoads) TaplighInterface.LoadError = LoadErrorStatus.NO_INTERNET_ACCSSES;
        Tap("TaplighScriptChallenge.BtnTaplighResumeChallenge");
        Tick(9);
        // With a load error set, the video ends on panelError, grants no resume and adds no time;
        // a video that plays sets resume to 1 and gives back more than calcuteTime(10).
        Assert.Equal(!adLoads, Shown("panelError"));
        Assert.Equal(adLoads ? 1 : 0, PlayerPrefs.GetInt("resume"));
        Assert.Equal(adLoads, Clock.deltaTime > Clock.calcuteTime(10));
        Assert.Equal(300, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void BasketsAddTwoSecondsUpToFortyAndALowerScoreKeepsTheBest()
    {
        PlayerPrefs.SetInt("scoreDafe", 50000);
        Challenge("Dafe", 0);
        for (int i = 0; i < 12; i++)
        {
            Basket();
            Player.Touch("Net2");   // back up through the lower net: still one basket
            Tick(1.1f);
        }
        // Twelve baskets would add 24 seconds, so the clock must be held at the 40-second cap,
        // less 60 for the frames passed.
        Assert.InRange(Clock.deltaTime, Clock.calcuteTime(40) - 60, Clock.calcuteTime(40));
        ChallengeScoreScript score = Find<ChallengeScoreScript>();
        // The streak of 12 shows as two digit sprites: sprNumGoal[1] on imgNumGoal2 and
        // sprNumGoal[2] on imgNumGoal1.
        Assert.Same(score.sprNumGoal[1], score.imgNumGoal2.sprite);
        Assert.Same(score.sprNumGoal[2], score.imgNumGoal1.sprite);
        Assert.Equal("92 %", Label(Find<ChallengeGameScript>().txtAccuracy));
        RunOut();
        // A final score below the saved 50000 leaves that best, and the Move best stays at its
        // default 0.
        Assert.Equal(50000, PlayerPrefs.GetInt("scoreDafe"));
        Assert.Equal(0, PlayerPrefs.GetInt("scoreMove"));
    }
}
