// The core game ("GamePlay"): ball mode, timed mode, power-ups in play, pause and the tutorial,
// started from the menu as the player does, shot by drags from the aiming zone, with the ball's
// contacts reported as the engine would. The builder's tables make a basket's points depend only
// on the ball's spawn x, the streak and a clean shot: distance 100, streak 10 a goal, clean 50.
using System.Collections; // Fa
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreGameTests : GameTest
{
    /// From the menu's start button to the first ball, after the round's intro.
    static void Play(string start)
    {
        // Tick(1) lets the switch of scene go through before GamePlay is checked; the further 4.2
        // s cover the round's intro.
        Load("MainMenu");
        Tap("MainController." + start);
        Tick(1);
        Assert.Equal("GamePlay", Engine.ActiveScene);
        Tick(4.2f);
    }

    static ScoreScript Score { get { return Find<ScoreScript>(); } }
    static GameScript Game { get { return Find<GameScript>(); } }
    static ShowScore Clock { get { return Find<ShowScore>(); } }
    /// <summary>
    /// BallX is read before a shot, while the ball still sits at its spawn point, which is what
    /// Points needs.
    /// </summary>
    static float BallX { get { return Score.lastball.transform.position.x; } }

    /// A pull from inside the aiming zone, the ball's contacts, and the wait for the next ball.
    static void Shoot(params string[] contacts)
    {
        // From (300, 200) to (200, 150) is a release the game takes as a shot; the contacts are
        // then reported in the given order, and 1.1 s lets the next ball appear.
        Player.Drag(300, 200, 200, 150);
        foreach (string c in contacts) Player.Touch(c);
        Tick(1.1f);
    }

    static void Round(params string[] contacts)
    {
        // Ten shots make a full round; the 4.5 s after them let the end-of-round panel open.
        for (int i = 0; i < 10; i++) Shoot(contacts);
        Tick(4.5f);
    }

    /// A basket's points from the ball's spawn x (scopex -5..-2), its place in the streak and a clean shot.
    static int Points(float x, int streak, bool clean, int ball = 0, int times = 1)
    {
        // Worked example: x = -3.5 gives (1.5 / 10 + 0.7) * 100 = 85; at streak 2, clean and ball
        // 20 that is 85 + 20 + 50 + 20 = 175, truncated to int only after every term is added.
        return (int)(times * (((x + 5f) / (3f / 0.3) + 0.7) * 100) + streak * 10 + (clean ? 50 : 0) + ball);
    }

    /// <summary>
    /// The ball-mode stock: 10 at the start of a game, and a release that is not a shot leaves it
    /// there.
    /// </summary>
    static int Balls { get { return PlayerPrefs.GetInt("balls"); } }

    [Fact]
    public void BallModeBasketsScoreByDistanceStreakCleanShotAndBallAndRefundBalls()
    {
        PlayerPrefs.SetInt("numBall", 3);
        // scoreBall is the ball's bonus per basket, passed to Points as its ball argument below.
        PlayerPrefs.SetInt("scoreBall", 20);
        Play("startGame");
        Assert.Equal(Score.sprSelectBall[2], Score.lastball.GetComponent<SpriteRenderer>().sprite);
        Shoot("Ground");
        Shoot("Ground");
        // Two misses use two shots and two balls, so 10 becomes 8.
        Assert.Equal(2, Score.shoot);
        Assert.Equal(8, Balls);
        float x1 = BallX;
        Shoot("Net1", "Net2");
        float x2 = BallX;
        // The Rim contact makes this basket not clean, and as the second goal in a row it scores
        // at streak 2.
        Shoot("Rim", "Net1", "Net2", "Net2");   // the last: back up through the lower net
        Assert.True(Shown("goNumGoal"));
        Assert.Equal(Score.sprNumGoal[2], Score.imgNumGoal2.sprite);
        Tick(1.5f);

        Assert.Equal(2, Score.goal);
        Assert.Equal(9, Balls);
        Assert.Equal("9", Clock.txtnumball.text);
        // The first basket is clean at streak 1 and the second is not clean at streak 2, each with
        // the ball's bonus of 20.
        int points = Points(x1, 1, true, 20) + Points(x2, 2, false, 20);
        Assert.Equal(points.ToString(), Clock.txtscore.text);
        Assert.Equal(points, PlayerPrefs.GetInt("totalRecord"));

        // A streak past 99 shows its tens digit and goes on scoring.
        Score.NumGoal = 99;
        float x3 = BallX;
        Shoot("Net1", "Net2");
        Assert.Equal(Score.sprNumGoal[0], Score.imgNumGoal2.sprite);
        // NumGoal 99 makes the next basket the 100th in the streak, worth 100 * 10 = 1000 streak
        // points on top of distance and clean shot.
        Assert.Equal(points + Points(x3, 100, true, 20), PlayerPrefs.GetInt("totalRecord"));
    }

    [Fact]
    public void TenShotsOpenTheEndOfRoundPanelAndNextRoundShowsRoundTwo()
    {
        Play("startGame");
        for (int i = 0; i < 9; i++) Shoot("Net1", "Net2");
        // The panel only comes after the tenth shot and the wait that follows it; ten baskets in
        // ten shots read 100 %.
        Assert.False(Shown("panelFinishRound"));
        Shoot("Net1", "Net2");
        Tick(4.5f);
        Assert.True(Shown("panelFinishRound"));
        Assert.Equal(Fa.faConvert("پایان مرحله"), Game.txtpanel.text);
        Assert.Equal(Fa.faConvert("100 %"), Game.txtaccuracy.text);
        Assert.True(Shown("btnnext"));

        NextRound();
        Assert.False(Shown("panelFinishRound"));
        // After NextRound the shot count starts again, and round two takes index 1 in both the
        // label and the background tables.
        Assert.Equal(Find<TextCore>().strRound[1], Game.txtRound.text);
        Assert.Equal(Clock.imgbackarray[1], Clock.backGroundImg.sprite);
        Shoot();
        Assert.Equal(1, Score.shoot);
    }

    [Fact]
    public void NoBallsLeftEndsTheGameKeepsAndSendsTheRecordWithItsBall()
    {
        Load("MainMenu");
        Tap("MainController.setUsername", "hcore");
        Tick(0.2f);
        // userid is read after setUsername has had 0.2 s, and the record is later looked up on the
        // server under that id.
        int id = PlayerPrefs.GetInt("userid");
        // numBall 4 is the ball whose id must reach both idBall and the server alongside the
        // record.
        PlayerPrefs.SetInt("numBall", 4);
        Play("startGame");
        float x = BallX;
        Shoot("Net1", "Net2");
        // One basket and nine misses finish round one; a round of misses and one more miss in
        // round two use every remaining ball.
        for (int i = 0; i < 9; i++) Shoot("Ground");
        Round();
        NextRound();
        Shoot("Ground");
        Tick(2);
        Assert.Equal(0, Balls);
        // With no balls left the continue offer comes first; left unanswered, it gives way to the
        // finish panel within 22 s.
        Assert.True(Shown("panelresume"));
        Assert.False(Shown("panelFinishRound"));

        Tick(22);
        Assert.False(Shown("panelresume"));
        Assert.True(Shown("panelFinishRound"));
        Assert.Equal(Fa.faConvert("پایان بازی"), Game.txtpanel.text);
        // One goal in 21 shots is about 4.8 %, which shows as 05 %.
        Assert.Equal(Fa.faConvert("05 %"), Game.txtaccuracy.text);
        Assert.True(Shown("btnrestart"));
        Assert.False(Shown("btnnext"));
        Assert.True(Shown("imgNewRecord"));
        // The record is that single basket: clean, at streak 1, with no ball bonus since scoreBall
        // is not set here.
        int points = Points(x, 1, true);
        Assert.Equal(points, PlayerPrefs.GetInt("totalRecord"));
        Assert.Equal(4, PlayerPrefs.GetInt("idBall"));
        Assert.Equal(points, Server.Find(id).Score);
        Assert.Equal(4, Server.Find(id).IdBall);
    }

    [Theory]
    [InlineData(false, 200)]
    [InlineData(true, 0)]
    public void TenMissesInRoundOneOfferOneResumeNotTheNextRoundAndTwoBallsFor500CoinsOrAVideo(bool video, int left)
    {
        // With video true there are no coins, so the video is the way on; otherwise 700 coins pay
        // 500 and leave 200.
        PlayerPrefs.SetInt("coin", video ? 0 : 700);
        PlayerPrefs.SetInt("YOUR_CONTINUE_ROUND_ZONE_ID", 1);   // ready in an earlier run of the game
        Play("startGame");
        for (int i = 0; i < 10; i++) Shoot("Ground");
        Tick(5);
        Assert.True(Shown("panelresume"));
        Assert.False(Shown("panelFinishRound"));

        if (video) Tap("TaplighScriptCore.BtnTaplighResumeGame");
        else Tap("GameScript.minuse500coin");
        // The video needs 8.1 s to play out, while paying with coins acts at once.
        Tick(video ? 8.1f : 0);
        Assert.Equal(left, PlayerPrefs.GetInt("coin"));
        // Either way the player gets two balls, and the coin panel is closed again.
        Assert.Equal(2, Balls);
        Assert.False(Shown("panelresume"));
        Assert.False(Shown("imgCoin"));
        Tick(8);
        Assert.Equal(Find<TextCore>().strRound[1], Game.txtRound.text);
        Shoot("Ground");
        Shoot("Ground");
        Tick(2);
        Assert.False(Shown("panelresume"));
        // Missing those two balls ends the game with the finish panel and no second offer.
        Assert.True(Shown("panelFinishRound"));
        Assert.Equal(Fa.faConvert("پایان بازی"), Game.txtpanel.text);

        Tap("GameScript.minuse500coin");
        // A second continue is refused with panelNoCoin: 200 or 0 coins fall short of 500, and no
        // balls are added.
        Assert.True(Shown("panelNoCoin"));
        Assert.Equal(left, PlayerPrefs.GetInt("coin"));
        Assert.Equal(0, Balls);
    }

    [Fact]
    public void AShotNeedsAReleaseOutsideTheDeadZoneAndTheLeftEdge()
    {
        Play("startGame");
        // The first release is only 20 units from the press, inside the dead zone; the second ends
        // at x 60, by the left edge; neither counts as a shot.
        Player.Drag(300, 200, 280, 180);
        Player.Drag(300, 200, 60, 150);
        Tick(3);
        Assert.Equal(0, Score.shoot);
        Assert.Equal(10, Balls);
        Assert.False(Score.lastball.GetComponent<BallShot>().shot);
        Shoot();
        Assert.Equal(1, Score.shoot);
    }

    [Fact]
    public void ABallEnteringTheNetFromBelowScoresNothing()
    {
        Play("startGame");
        // Net2 before Net1 is a ball coming up from below, and the Ground contact then makes it a
        // miss, so a ball is used and nothing is scored.
        Shoot("Net2", "Net1", "Ground");
        Assert.Equal(0, Score.goal);
        Assert.Equal(0, Score.score);
        Assert.Equal(9, Balls);
    }

    [Fact]
    public void AMissOnTheGroundBreaksTheStreak()
    {
        Play("startGame");
        float x1 = BallX;
        Shoot("Net1", "Net2");
        // Rim then Ground is a miss that resets the streak, so the third shot scores at streak 1
        // again.
        Shoot("Rim", "Ground");
        float x2 = BallX;
        Shoot("Net1", "Net2");
        Assert.Equal(Points(x1, 1, true) + Points(x2, 1, true), Score.score);
        Assert.False(Shown("goNumGoal"));
    }

    [Fact]
    public void TimedModeBasketsAddTimeAndTimeUpOffersResumeAndKeepsTheTimedRecord()
    {
        Play("startGameTime");
        float x = BallX;
        Player.Drag(300, 200, 200, 150);
        Player.Touch("Net1");
        // The clock is read between the two net contacts, so only the basket's bonus is measured:
        // about three seconds, via calcuteTime(3), less 2 for the frame.
        float before = Clock.deltaTime;
        Player.Touch("Net2");
        Assert.InRange(Clock.deltaTime - before, Clock.calcuteTime(3) - 2, Clock.calcuteTime(3));

        int shown = int.MaxValue;   // the clock's seconds and hundredths, as one number
        // For 1500 frames the countdown text must never go up.
        for (int i = 0; i < 1500; i++)
        {
            Engine.Frame();
            int now = int.Parse(Clock.chornometer.text.Replace(":", ""));
            Assert.True(now <= shown, now + " after " + shown);
            shown = now;
        }
        // After those frames less than ten seconds remain and the timer animation is playing; the
        // continue offer follows within 12 s more.
        Assert.True(Clock.deltaTime < Clock.calcuteTime(10));
        Assert.Equal("Timeranim", Clock.timeranim.state);
        Assert.False(Shown("panelresume"));
        Tick(12);
        Assert.True(Shown("panelresume"));
        Assert.True(Shown("txtResumeTime"));
        // Timed points go to totalTime only; totalRecord, which ball mode uses, stays 0.
        Assert.Equal(Points(x, 1, true), PlayerPrefs.GetInt("totalTime"));
        Assert.Equal(0, PlayerPrefs.GetInt("totalRecord"));
    }

    [Fact]
    public void TimedResumeGives15SecondsOnce()
    {
        PlayerPrefs.SetInt("coin", 500);
        Play("startGameTime");
        Tick(40);
        Assert.True(Shown("panelresume"));
        Tap("GameScript.minuse500coin");
        // 500 coins buy one continue that sets the clock to about 15 s, leaving no coins.
        Assert.InRange(Clock.deltaTime, Clock.calcuteTime(15) - 2, Clock.calcuteTime(15));
        Assert.Equal(0, PlayerPrefs.GetInt("coin"));
        Shoot();
        Assert.Equal(1, Score.shoot);
        // When those 15 s run out there is no second offer, and the round finishes.
        Tick(18);
        Assert.False(Shown("panelresume"));
        Assert.True(Shown("panelFinishRound"));
    }

    static void NextRound()
    {
        Tap("GameScript.NextRound");
        // The 8 s cover the next round's intro before its first ball.
        Tick(8);
    }

    [Fact]
    public void FullDotsFromTheShopAfterRoundThreeFillsEachBallOnceUntilSpent()
    {
        // 250 coins pay 200 for full dots, which leaves 50.
        PlayerPrefs.SetInt("coin", 250);
        Play("startGame");
        int videos = Server.Count("Video.php");
        for (int r = 0; r < 2; r++) { Round("Net1", "Net2"); NextRound(); }
        Round("Net1", "Net2");
        Assert.True(Shown("panelPowerUp"));
        // Ending round three opened the power-up panel with one Video.php request; watching the
        // dots video makes a second.
        Assert.Equal(videos + 1, Server.Count("Video.php"));
        Tap("PowerUp.buyFullClick");
        Assert.Equal(50, PlayerPrefs.GetInt("coin"));
        Tap("TaplighScriptCore.BtnTaplighBuyDots");
        Tick(9);
        Assert.Equal(videos + 2, Server.Count("Video.php"));
        Tap("GameScript.setPowerUps");
        // After setPowerUps two full dots are in stock, one bought with coins and one from the
        // video.
        Assert.Equal("2", Game.txtnumfull.text);
        NextRound();
        Assert.Equal(50, PlayerPrefs.GetInt("coin"));

        BallShot ball = Score.lastball.GetComponent<BallShot>();
        // A ball starts with 22 aiming dots and full dots raise it to 25; a second tap on the same
        // ball spends nothing, so fulldot goes from 2 to 1.
        Assert.Equal(22, ball.dots);
        Tap("GameScript.useFullDots");
        Tap("GameScript.useFullDots");
        Assert.Equal(25, ball.dots);
        Assert.Equal(1, PlayerPrefs.GetInt("fulldot"));
        Shoot();
        Tick(1);
        ball = Score.lastball.GetComponent<BallShot>();
        // The next ball is back at 22; using the last full dots empties the stock, shows 0 and
        // disables the button.
        Assert.Equal(22, ball.dots);
        Tap("GameScript.useFullDots");
        Assert.Equal(25, ball.dots);
        Assert.Equal(0, PlayerPrefs.GetInt("fulldot"));
        Assert.Equal("0", Game.txtnumfull.text);
        Assert.False(Game.btnFullDot.interactable);
    }

    [Fact]
    public void RoundFiveGivesACoinBoxThatAVideoDoubles()
    {
        Play("startGame");
        for (int r = 0; r < 4; r++) { Round("Net1", "Net2"); NextRound(); }
        Round("Net1", "Net2");
        Assert.True(Shown("paneldoublecoin"));
        Tick(4);
        int box = Find<TaplighScriptCore>().coindouble;
        // Round five's coin box is a random 100 to 200, already credited after 4 s; the video
        // credits the same amount again.
        Assert.InRange(box, 100, 200);
        Assert.Equal(box, PlayerPrefs.GetInt("coin"));
        Tap("TaplighScriptCore.BtnTaplighDoublecoin");
        Tick(10);
        Assert.Equal(2 * box, PlayerPrefs.GetInt("coin"));
        Assert.Equal((2 * box).ToString(), Game.txtImgCoin.text);

        // The box again while its countdown runs: one countdown closes the panel, then none runs.
        Tap("GameScript.btnww");
        Tick(30);
        Assert.False(Shown("paneldoublecoin"));
        // Reopening through btnww credits the box a third time.
        Assert.Equal(3 * box, PlayerPrefs.GetInt("coin"));
        // The slider is read after the panel has closed and must not move a second later.
        float slider = Game.sliderPanelDuble.value;
        Tick(1);
        Assert.Equal(slider, Game.sliderPanelDuble.value);
    }

    [Fact]
    public void RoundElevenStartsWithItsBackgroundAndBall()
    {
        Play("startGame");
        for (int r = 0; r < 10; r++) { Round("Net1", "Net2"); NextRound(); }
        // Ten rounds cleared reach round eleven, index 10 in both the label and the background
        // tables.
        Assert.Equal(Find<TextCore>().strRound[10], Game.txtRound.text);
        Assert.Equal(Clock.imgbackarray[10], Clock.backGroundImg.sprite);
        Shoot();
        Assert.Equal(1, Score.shoot);
    }

    [Fact]
    public void ShotBallTakesNoPowerUpAndDoubleScoreDoublesItsDistanceAndRefund()
    {
        PlayerPrefs.SetInt("doublescore", 2);
        Play("startGame");
        Shoot("Ground");
        Shoot("Ground");
        float x1 = BallX;
        Tap("GameScript.useDoubleScore");
        Player.Drag(300, 200, 200, 150);
        Tap("GameScript.useDoubleScore");
        // doublescore is tapped once before the drag and once after it; only the first tap is
        // spent, so 2 becomes 1.
        Assert.Equal(1, PlayerPrefs.GetInt("doublescore"));
        Player.Touch("Rim");
        Player.Touch("Net1");
        Player.Touch("Net2");
        Tick(1.1f);
        Assert.Equal(9, Balls);
        float x2 = BallX;
        Shoot("Rim", "Net1", "Net2");
        // times 2 doubles only the distance part: for x = -3.5 the first basket is 2 * 85 + 10 =
        // 180, with no clean bonus because of the Rim contact.
        Assert.Equal(Points(x1, 1, false, 0, 2) + Points(x2, 2, false), Score.score);
        Assert.Equal(9, Balls);
    }

    [Fact]
    public void AddTimeStopsAt40SecondsAndServesOneBall()
    {
        PlayerPrefs.SetInt("inctime", 2);
        Play("startGameTime");
        Tap("GameScript.useIncTime");
        Tap("GameScript.useIncTime");
        // With 2 in stock, the first tap takes the clock up to the 40-second cap and the second is
        // not spent, so 1 stays and the button stays usable.
        Assert.InRange(Clock.deltaTime, Clock.calcuteTime(40) - 2, Clock.calcuteTime(40));
        Assert.Equal(1, PlayerPrefs.GetInt("inctime"));
        Assert.Equal("1", Game.txtNumIncTime.text);
        Assert.True(Game.btnIncTime.interactable);
    }

    [Fact]
    public void EscapePausesTheClockContinueRunsItAndTheMenuCanBeReached()
    {
        Play("startGameTime");
        Player.Key(KeyCode.Escape);
        Assert.True(Shown("panelPauseGame"));
        // Escape opens the pause panel, and the clock stands still through 2 s.
        float paused = Clock.deltaTime;
        Tick(2);
        Assert.Equal(paused, Clock.deltaTime);

        Tap("ScoreScript.ContinueInPauseMenu");
        Tick(2);
        // After Continue the clock runs again and drops by more than 50 of its units over 2 s.
        Assert.True(Clock.deltaTime < paused - 50);
        Shoot();
        Assert.Equal(1, Score.shoot);

        Player.Key(KeyCode.Escape);
        Tap("GameScript.loadExit");
        // loadExit replaces the pause panel with the exit panel, and goToMainFunc then loads
        // MainMenu.
        Assert.True(Shown("panelExit"));
        Assert.False(Shown("panelPauseGame"));
        Tap("GameScript.goToMainFunc", "MainMenu");
        Tick(1);
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }

    [Fact]
    public void TutorialShowsTheDemonstrationShotAndABasketMovesItToThePowerUps()
    {
        Load("MainMenu");
        Tap("MainSecneHelp.enterToHelpSecne");
        // enterToHelpSecne before startGame makes the game start as the tutorial; inHelpScene is
        // back to 0 once it ends.
        Tap("MainController.startGame");
        Tick(4);
        Assert.True(Shown("HelpPanel"));
        Tap("CoreHelp.deActiveBtn");
        Tick(4);
        Tap("CoreHelp.deActiveBtn");
        Tick(1);
        Assert.True(Shown("step3"));
        // With step3 shown, all 25 children of Dots render as the demonstration path.
        int path = Object("Dots").transform.Cast<Transform>().Count(d => d.GetComponent<Renderer>().enabled);
        Assert.Equal(25, path);

        Shoot("Ground");
        Tick(1);
        // A miss keeps the tutorial at step 1 with the hand hint shown; a basket moves it on to
        // step4 and the full-dots button.
        Assert.Equal(1, Find<CoreHelp>().step);
        Assert.True(Shown("handHelp"));
        Shoot("Net1", "Net2");
        Tick(2);
        Assert.True(Shown("step4"));
        Assert.True(Shown("btnFull"));

        // Three taps of nextStepFunc, 4 s apart, walk through the power-up steps to the start
        // button.
        for (int i = 0; i < 3; i++) { Tap("CoreHelp.nextStepFunc"); Tick(4); }
        Assert.True(Shown("startBtn"));
        Tap("CoreHelp.startGameinEndOfGame");
        Tap("GameScript.RestartHelp");
        Tick(7);
        // Restarting from the tutorial loads GamePlay again with a ball ready.
        Assert.Equal("GamePlay", Engine.ActiveScene);
        Assert.Equal(0, PlayerPrefs.GetInt("inHelpScene"));
        Assert.NotNull(Score.lastball);
    }

    [Fact]
    public void TheFreeCoinVideoInTheGamePaysTheRollAndShowsTheNextInPersian()
    {
        PlayerPrefs.SetInt("coin", 100);
        Play("startGame");
        TaplighScriptCore video = Find<TaplighScriptCore>();
        Tap("TaplighScriptCore.BtnTaplighFreeCoin");
        Tick(10);
        // The video pays 60 here: 100 becomes 160, both in the prefs and on the coin label.
        Assert.Equal(160, PlayerPrefs.GetInt("coin"));
        Assert.Equal("160", Game.txtImgCoin.text);
        Assert.Equal(1, PlayerPrefs.GetInt("freecoin1"));
        // The button shows its fixed glyphs followed by the newly rolled randomNumberVideo.
        Assert.Equal("\uFEEA\uFB91\uFEB3 " + PlayerPrefs.GetInt("randomNumberVideo"), video.txtBtnFreeCoin.text);
    }
}
