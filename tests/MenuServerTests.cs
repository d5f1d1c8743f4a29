// The menu's jobs that go through the server, the accounts, the device and the notifications:
// name and rankings, other apps, our other game, reminders, account, achievements, modes and returns.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.SimpleAndroidNotifications;
using Backtory.Core.Public;
using UnityEngine;
using Xunit;

/// <summary>
/// Each case gets GameTest's fresh engine, device and prefs, but the server lives for the whole
/// run, so counts are taken against a baseline read first and rows are found by the saved userid
/// rather than by fixed positions.
/// </summary>
public class MenuServerTests : GameTest
{
    /// <summary>
    /// The expected label of the guest row that sits right below a last-place player, passed
    /// through the same Fa.faConvert as the other expected names.
    /// </summary>
    static readonly string Guest = Fa.faConvert("کاربر-مهمان");

    /// A new start of the game on the same phone: what was saved is read again.
    static void Restart() { Engine.Reset(); PlayerPrefs.Load(); Load("MainMenu"); Tick(1); }

    /// The name field's end of editing, for a player with this record and time and no row yet (the
    /// players around are typed in the same way).
    static void Name(string name, int record, int time = 0)
    {
        // Record and time are saved before the tap so the inserted row carries them; Name("hmMe",
        // 30000001, 90000000) gives a row with score 30000001 and time score 90000000.
        PlayerPrefs.SetInt("totalRecord", record);
        PlayerPrefs.SetInt("totalTime", time);
        // With a saved userid, setUsername renames that row instead of inserting one, as the
        // name-field case shows, so deleting it lets one phone stand for several players.
        PlayerPrefs.DeleteKey("userid");
        Tap("MainController.setUsername", name);
        // A tenth of a second lets the reply arrive and the new userid be saved before the next
        // call.
        Tick(0.1f);
    }

    /// A shot from the aiming zone that goes through the net, and the wait for the next ball.
    static void Basket() { Player.Drag(400, 300, 200, 150); Player.Touch("Net1"); Player.Touch("Net2"); Tick(3); }

    /// <summary>
    /// Reads count labels starting at index from, so a block of rows compares as one array; the
    /// rankings hold the top ten at 0 to 9, and at 10, 11 and 12 the row above the player, the
    /// player and the row below.
    /// </summary>
    static string[] Texts(UnityEngine.UI.Text[] texts, int from, int count) { return texts.Skip(from).Take(count).Select(Label).ToArray(); }
    /// <summary>
    /// The rankings' labels equal Fa.faConvert of each name, so expected names are converted the
    /// same way.
    /// </summary>
    static string[] Fas(params string[] names) { return names.Select(Fa.faConvert).ToArray(); }

    // 7. Name and rankings
    [Fact]
    public void ATypedNameIsInsertedAndTheRankingsShowItsPlaceAmongThePlayersAround()
    {
        Load("MainMenu");
        Tick(1);
        // Three records, 30000002, 30000000 and 30000001, inserted so that the player's row comes
        // last and its neighbours' order can only come from the ranking.
        Name("hmAbove", 30000002);
        Name("hmBelow", 30000000);
        Name("hmMe", 30000001, 90000000);
        // The row is looked up by the saved userid, checking that the insert carried name, record
        // and time.
        GameServer.Player me = Server.Find(PlayerPrefs.GetInt("userid"));
        Assert.Equal(("hmMe", 30000001, 90000000), (me.User, me.Score, me.TimeScore));
        Assert.Equal("hmMe", PlayerPrefs.GetString("username"));

        // Three seconds let the ranking request finish and the panel fill.
        Tap("RankingController.loadranktotal");
        Tick(3);
        RankingController r = Find<RankingController>();
        Assert.True(r.panelParentLeaderboard.activeSelf);
        // These three records head the whole ranking, so the top ten and the rows around the
        // player show the same names, and the around rows carry ranks 1 to 3.
        Assert.Equal(Fas("hmAbove", "hmMe", "hmBelow"), Texts(r.txtUsername, 0, 3));
        Assert.Equal(Fas("hmAbove", "hmMe", "hmBelow"), Texts(r.txtUsername, 10, 3));
        Assert.Equal(new[] { ".1", ".2", ".3" }, Texts(r.txtRank, 10, 3));
        // Only the player's own row, second in the top ten, gets the green mark.
        Assert.Equal(new[] { false, true, false }, r.imgGreen.Take(3).Select(i => i.gameObject.activeSelf));
        // Here both achievement flags are set; a last-place player or one without a row leaves
        // them at 0.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("achivment18"), PlayerPrefs.GetInt("achivment26")));

        // First in the timed ranking (nobody above) and in the total one (record plus time).
        Tap("RankingController.loadtimetotal");
        Tick(3);
        // In the timed ranking the player is rank 1 at index 11, index 10 holds a fixed label
        // instead of a name since no row is above, and the player also heads the top ten.
        Assert.Equal((".1", Fa.faConvert("تو تکی"), Fa.faConvert("hmMe")), (Label(r.txtRank[11]), Label(r.txtUsername[10]), Label(r.txtUsername[0])));
        Assert.True(r.imgGreen[0].gameObject.activeSelf);
        // This ranking adds record and time: hmMe has 30000001 + 90000000 = 120000001, ahead of
        // hmAbove's 30000002 + 0, so the record ranking's order flips.
        Tap("RankingController.loadgoaltotal");
        Tick(3);
        // With the player first, index 11 is rank 1 and index 12 the next row down.
        Assert.Equal(new[] { ".1", ".2" }, Texts(r.txtRank, 11, 2));
        Assert.Equal(Fas("hmMe", "hmAbove"), Texts(r.txtUsername, 11, 2));
        Assert.Equal(Fas("hmMe", "hmAbove"), Texts(r.txtUsername, 0, 2));
    }

    [Fact]
    public void ALastPlacePlayerGetsItsOwnRowsTheGuestBelowAndNoMarkOrAchievement()
    {
        Load("MainMenu");
        Tick(1);
        Name("hmLast", 0);
        // The newest player, scoring 0: every other row ranks above it.
        int place = PlayerPrefs.GetInt("userid");
        RankingController r = Find<RankingController>();

        // The Dafe ranking fills only the challenge arrays, leaving the record ranking's row 12
        // empty until one of its variants is opened.
        Tap("RankingController.LoadDafeRanking");
        Tick(3);
        Assert.Equal(new[] { "." + place, "." + (place + 1) }, Texts(r.txtRankChallenge, 11, 2));
        Assert.Equal(new[] { Fa.faConvert("hmLast"), Guest }, Texts(r.txtUsernameChallenge, 11, 2));
        Assert.Equal("", Label(r.txtUsername[12]));

        // Both variants of the record ranking, the first one opened first.
        Tap("RankingController.loadranktotalfirst");
        Tick(3);
        Assert.Equal(Guest, Label(r.txtUsername[12]));
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("achivment18"), PlayerPrefs.GetInt("achivment26")));
        Tap("RankingController.loadranktotal");
        Tick(3);
        Assert.Equal(new[] { "." + place, "." + (place + 1) }, Texts(r.txtRank, 11, 2));
        Assert.Equal(Guest, Label(r.txtUsername[12]));
        // The top-ten panels still show the other players, but none is marked, since the player's
        // row is not among them.
        Assert.All(r.panelrank.Take(3), p => Assert.True(p.activeSelf));
        Assert.DoesNotContain(r.imgGreen.Take(10), i => i.gameObject.activeSelf);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("achivment18"), PlayerPrefs.GetInt("achivment26")));
    }

    [Fact]
    public void WithFewerThanTenPlayersTheRankingsShowThemAndAPlayerWithoutARowIsNotMarked()
    {
        // A copy of the server's data file with the Players array emptied, served by a second
        // server.
        string data = Path.GetTempFileName();
        JsonNode json = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServer", "data.json")));
        json["Players"] = new JsonArray();
        File.WriteAllText(data, json.ToJsonString());
        GameServer.Server small = new GameServer.Server(data);
        // The base URL is switched for this case only; the finally restores it and stops the
        // second server, so later cases reach the shared one again.
        string url = WWW.BaseUrl;
        WWW.BaseUrl = small.Start();
        try
        {
            Load("MainMenu");
            Tick(1);
            RankingController r = Find<RankingController>();
            // With no players at all the leaderboard still opens, with no green mark and no
            // achievement flag.
            Tap("RankingController.loadranktotal");
            Tick(3);
            Assert.True(r.panelParentLeaderboard.activeSelf);
            Assert.DoesNotContain(r.imgGreen.Take(10), i => i.gameObject.activeSelf);
            Assert.Equal((0, 0), (PlayerPrefs.GetInt("achivment18"), PlayerPrefs.GetInt("achivment26")));

            // Two rows only: hmOnly with 10 above hmSecond with 5.
            Name("hmOnly", 10);
            Name("hmSecond", 5);
            Tap("RankingController.loadranktotal");
            Tick(3);
            Assert.True(r.panelParentLeaderboard.activeSelf);
            Assert.Equal(Fas("hmOnly", "hmSecond"), Texts(r.txtUsername, 0, 2));
            // The last Name call left hmSecond's userid saved, so the mark is on the second row.
            Assert.True(r.imgGreen[1].gameObject.activeSelf);
            // The move ranking opens its own panel and lists the same two players.
            Tap("RankingController.LoadMoveRanking");
            Tick(3);
            Assert.True(r.panelParentRankingChallegne.activeSelf);
            Assert.Equal(Fas("hmOnly", "hmSecond"), Texts(r.txtUsernameChallenge, 0, 2));
        }
        finally { WWW.BaseUrl = url; small.Stop(); }
    }

    [Fact]
    public void TheNameFieldRefusesAnEmptyNameAndRenamesTheRowOnceThereIsOne()
    {
        Load("MainMenu");
        Tick(1);
        // With no saved name, the online start shows the name panel.
        Tap("LoginScript.onlineStart");
        Assert.True(Shown("panelUser"));
        // Insert requests so far on the shared server, the baseline for the counts below.
        int inserts = Server.Count("insert_user.php");

        // An empty name keeps the panel open, saves no username, so reading falls back to the
        // default "null", and sends no insert.
        Tap("MainController.setUsername", "");
        Tick(0.1f);
        Assert.True(Shown("panelUser"));
        Assert.Equal("null", PlayerPrefs.GetString("username", "null"));
        Assert.Equal(inserts, Server.Count("insert_user.php"));

        Tap("MainController.setUsername", "hmFirst");
        Tick(0.1f);
        Assert.False(Shown("panelUser"));
        int id = PlayerPrefs.GetInt("userid");
        // With the userid saved, the second name renames the same row; the insert count rises by
        // one over the whole sequence.
        Tap("MainController.setUsername", "hmSecond");
        Tick(0.1f);
        Assert.Equal("hmSecond", Server.Find(id).User);
        Assert.Equal(inserts + 1, Server.Count("insert_user.php"));
    }

    // 8. Other apps
    [Fact]
    public void TheAppwallListsTheAppsNotOnTheDeviceOpensOnesPageAndReportsTheClick()
    {
        // The quiz app is reported installed, so the wall leaves it out.
        AndroidDevice.Installed.Add("com.example.quiz");
        Load("MainMenu");
        Tick(1);
        Tap("Appwall.OpenPanel");
        Tick(2);
        Appwall w = Find<Appwall>();
        Assert.True(w.panelParentAppwall.activeSelf);
        Assert.False(w.panelLoading.activeSelf);
        // Two entries remain, so the third button is hidden and the counter reads 2; the new and
        // special badges follow each app.
        Assert.Equal(Fas("Puzzle", "Racing"), Texts(w.txtname, 0, 2));
        Assert.Equal(new[] { "500", "800" }, Texts(w.txtcoin, 0, 2));
        Assert.Equal(new[] { true, false }, w.imgnew.Take(2).Select(i => i.gameObject.activeSelf));
        Assert.Equal(new[] { false, true }, w.imgspecial.Take(2).Select(i => i.gameObject.activeSelf));
        Assert.False(w.btnapp[2].gameObject.activeSelf);
        Assert.NotNull(w.imgicon[1].sprite);
        Assert.Equal("2", Label(w.txtNumApp));

        int clicks = Server.Count("set_AppwallClick.php", "2");
        // Openap with "1" starts no activity, as the Single check below needs; ClickAppWall "2"
        // opens app 2's store page with one VIEW intent and sends one click report for it.
        Tap("Appwall.Openap", "1");
        Tap("Appwall.ClickAppWall", "2");
        Assert.Equal("android.intent.action.VIEW bazaar://details?id=com.example.racing com.farsitel.bazaar", AndroidDevice.Activities.Single());
        Assert.Equal(clicks + 1, Server.Count("set_AppwallClick.php", "2"));
    }

    [Fact]
    public void WithNoConnectionTheAppwallOffersTryAgainWhichLoadsIt()
    {
        Load("MainMenu");
        Tick(1);
        string url = WWW.BaseUrl;
        // The base URL is null during the tap only, so the wall's request fails; it is restored
        // before the retry, which then loads.
        WWW.BaseUrl = null;
        try { Tap("Appwall.OpenPanel"); }
        finally { WWW.BaseUrl = url; }
        Tick(2);
        Appwall w = Find<Appwall>();
        Assert.True(w.PanelTryConnect.activeSelf);
        Assert.False(w.panelLoading.activeSelf);

        Tap("Appwall.tryConnectFunc");
        Tick(2);
        Assert.False(w.PanelTryConnect.activeSelf);
        Assert.False(w.panelLoading.activeSelf);
        Assert.True(w.panelParentAppwall.activeSelf);
    }

    [Fact]
    public void AnAppInstalledAfterTheWallListedItPaysItsCoinsOnceAndOneItFoundInstalledNothing()
    {
        // Racing is installed before the wall ever listed it, so eight seconds of checking pay
        // nothing.
        AndroidDevice.Installed.Add("com.example.racing");
        Load("MainMenu");
        Tick(8);
        Assert.Equal(0, PlayerPrefs.GetInt("coin"));

        // Puzzle is installed only after the first start listed it; the next start pays its 500
        // coins, shows the reward panel and reports app 1's install once.
        AndroidDevice.Installed.Add("com.example.puzzle");
        int reports = Server.Count("set_AppwallInstall.php", "1");
        Restart();
        Tick(8);
        CheckInstallApp check = Find<CheckInstallApp>();
        Assert.Equal(500, PlayerPrefs.GetInt("coin"));
        Assert.True(check.paneltabrik.activeSelf);
        Assert.Contains("500", Label(check.txttozih));
        Assert.Equal(reports + 1, Server.Count("set_AppwallInstall.php", "1"));
        // Closing the panel copies the new total to the menu's coin label.
        Tap("CheckInstallApp.btnhale");
        Assert.Equal("500", Label(Find<MainController>().txtcoin));
        Assert.False(check.paneltabrik.activeSelf);
        Tick(6);   // the check goes on to the other apps, saving

        // A third start finds both apps handled, so the total stays 500.
        Restart();
        Tick(8);
        Assert.Equal(500, PlayerPrefs.GetInt("coin"));
    }

    // 9. Our other game
    [Fact]
    public void ThePromotionLoadsOpensItsStorePageAndCloses()
    {
        Load("MainMenu");
        Tick(3);
        LocallAd ad = Find<LocallAd>();
        // The status flag is 1, and the install flag stays 0 since the promoted game is not on the
        // device.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("localAdStaus"), PlayerPrefs.GetInt("localAdInstall")));
        // An 8-pixel-wide texture shows the server's picture reached the sprite.
        Assert.Equal(8, ad.imglocalad.sprite.texture.width);

        Tap("LocallAd.GoToBazar");
        Assert.Equal("android.intent.action.VIEW bazaar://details?id=com.example.othergame com.farsitel.bazaar", AndroidDevice.Activities.Single());
        // The panel is shown directly so the close call has something to hide.
        ad.panelLocalAd.SetActive(true);
        Tap("LocallAd.closePanelOurOtherGame");
        Assert.False(ad.panelLocalAd.activeSelf);
    }

    [Fact]
    public void WithNoServerThePromotionAsksForNoPicture()
    {
        string url = WWW.BaseUrl;
        // Without a server during the menu's first three seconds, no picture request is made and
        // the sprite stays null.
        WWW.BaseUrl = null;
        try { Load("MainMenu"); Tick(3); }
        finally { WWW.BaseUrl = url; }
        Assert.Null(Find<LocallAd>().imglocalad.sprite);
    }

    [Fact]
    public void TheEndOfRoundPanelShowsThePromotionAtMostOnceInFiveMinutes()
    {
        Load("MainMenu");
        Tick(3);
        Tap("MainController.startGame");
        // Over 300 seconds pass before the first round ends, so the five-minute wait has run out.
        Tick(305);
        GameScript game = Find<GameScript>();
        // Ten baskets finish the round; three more seconds let the end-of-round panel appear.
        for (int i = 0; i < 10; i++) Basket();
        Tick(3);
        Assert.True(game.panelFinishRound.activeSelf);
        Assert.True(game.panelLocalAd.activeSelf);
        Tap("LocallAd.closePanelOurOtherGame");

        // The next round ends seconds later, well inside five minutes, so it finishes without the
        // promotion.
        Tap("GameScript.NextRound");
        Tick(8);
        for (int i = 0; i < 10; i++) Basket();
        Tick(3);
        Assert.True(game.panelFinishRound.activeSelf);
        Assert.False(game.panelLocalAd.activeSelf);
    }

    [Fact]
    public void ThePromotedGameOnTheDeviceIsMarkedInstalled()
    {
        AndroidDevice.Installed.Add("com.example.othergame");
        Load("MainMenu");
        Tick(1);
        Assert.Equal(1, PlayerPrefs.GetInt("localAdInstall"));
    }

    // 10. Reminders
    [Fact]
    public void EachStartMovesTheTwoRemindersOnAndTheExtraOneStaysUntilCancelAll()
    {
        // The schedule is static and not part of GameTest's reset, so it is cleared here.
        NotificationSchedule.Items.Clear();
        Load("MainMenu");
        Tick(0.1f);
        Assert.Equal(new[] { (1, TimeSpan.FromDays(3)), (2, TimeSpan.FromDays(7)) }, NotificationSchedule.Items.Select(n => (n.Id, n.Delay)));
        // Adds the extra reminder, due in 14500 seconds.
        Tap("NotificationExample.ScheduleNormal");

        Restart();
        // After a restart, ids 1 and 2 are scheduled again rather than added: three delays,
        // compared in order, with three distinct ids.
        Assert.Equal(new[] { TimeSpan.FromSeconds(14500), TimeSpan.FromDays(3), TimeSpan.FromDays(7) },
            NotificationSchedule.Items.Select(n => n.Delay).OrderBy(d => d));
        Assert.Equal(3, NotificationSchedule.Items.Select(n => n.Id).Distinct().Count());

        Tap("NotificationExample.CancelAll");
        Assert.Empty(NotificationSchedule.Items);
    }

    // 11. Account
    [Fact]
    public void TheFirstStartSignsUpAGuestWhomTheNextStartFindsAgain()
    {
        Load("MainMenu");
        Tick(0.1f);
        LoginScript login = Find<LoginScript>();
        // The three mode buttons are interactable once the guest sign-up has run.
        Assert.True(login.btnDefault.interactable && login.btnPro.interactable && login.btnTop.interactable);
        string guest = PlayerPrefs.GetString("busername");
        Assert.StartsWith("guest_", guest);

        // The restart logs the saved guest back in instead of signing up another, and saves its id
        // under useridonline.
        Restart();
        Assert.Equal(guest, BacktoryUser.CurrentUser.Username);
        Assert.Equal(guest, PlayerPrefs.GetString("busername"));
        Assert.Equal(BacktoryUser.CurrentUser.UserId, PlayerPrefs.GetString("useridonline"));
        Assert.True(Find<LoginScript>().btnDefault.interactable);
    }

    [Fact]
    public void AGuestCompletesItsRegistrationUpdatesAsksForItsPasswordAndLogsOutToANewGuest()
    {
        Load("MainMenu");
        Tick(0.1f);
        Tap("LoginScript.compelteSignupGuest", "Ali", "Rad", "ali@example.com", "pw1", "hmAli");
        Tick(0.1f);
        Assert.True(Logged("Ali, thanks for registration."));
        Tap("LoginScript.updateUser", "Ali", "Rad", "hmAli2", "ali@example.com", "0912", "a1");
        Tick(0.1f);
        Assert.True(Logged("Your user updated successfully."));
        // The update changed the current user's name to hmAli2.
        Assert.Equal("hmAli2", BacktoryUser.CurrentUser.Username);
        Tap("LoginScript.forgetPassword");
        Tick(0.1f);
        Assert.True(Logged("Go to your mail inbox and verify your request."));

        // Logout leaves no current user; the next start signs up a fresh guest and saves its name.
        Tap("LoginScript.logout");
        Tick(0.1f);
        Assert.Null(BacktoryUser.CurrentUser);
        Restart();
        Assert.StartsWith("guest_", BacktoryUser.CurrentUser.Username);
        Assert.Equal(BacktoryUser.CurrentUser.Username, PlayerPrefs.GetString("busername"));
        Assert.True(Find<LoginScript>().btnDefault.interactable);
    }

    [Fact]
    public void RegisteringATakenNameIsRefused()
    {
        Load("MainMenu");
        Tick(0.1f);
        Tap("LoginScript.signupUser", "A", "B", "hmTaken", "a@example.com", "pw", "0912", "a1");
        Tick(0.1f);
        Assert.True(Logged("Register Success; new username is hmTaken"));
        // The same username a second time is refused with the server's message.
        Tap("LoginScript.signupUser", "C", "D", "hmTaken", "c@example.com", "pw2", "0913", "a2");
        Tick(0.1f);
        Assert.True(Logged("Bad username; a user with this username already exists."));
    }

    [Fact]
    public void AWrongPasswordIsRefusedAtLoginAndAWrongOldOneAtChange()
    {
        Load("MainMenu");
        Tick(0.1f);
        Tap("LoginScript.signupUser", "A", "B", "hmUser", "a@example.com", "pw1", "0912", "a1");
        Tick(0.1f);
        string guest = PlayerPrefs.GetString("busername");
        Tap("LoginScript.login", "hmUser", "bad");
        Tick(0.1f);
        Assert.True(Logged("Either username or password is wrong."));
        // A failed login keeps the guest signed in.
        Assert.Equal(guest, BacktoryUser.CurrentUser.Username);

        Tap("LoginScript.login", "hmUser", "pw1");
        Tick(0.1f);
        Assert.True(Logged("Welcome hmUser"));
        Tap("LoginScript.changePassword", "bad", "pw2");
        Tick(0.1f);
        Assert.True(Logged("Old password was incorrect."));
        // A wrong old password leaves pw1 in place.
        Assert.Equal(("hmUser", "pw1"), (BacktoryUser.CurrentUser.Username, BacktoryUser.CurrentUser.Password));
    }

    // 12. Achievements
    [Fact]
    public void AnAchievementEarnedInAGameShowsItsPopupAndItsCoinsAreCollectedOnceOnTheScreen()
    {
        PlayerPrefs.SetInt("achivment2", 19);   // 19 baskets so far; the 20th earns achievement 2 (40 coins)
        Load("MainMenu");
        Tick(1);
        Tap("MainController.startGame");
        Tick(5);
        // The 20th basket clones the popup and sets questGet2 to 1; five seconds later it is gone.
        Basket();
        Assert.True(Shown("AchivmentPopup(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("questGet2"));
        Tick(5);
        Assert.False(Shown("AchivmentPopup(Clone)"));

        Load("MainMenu");
        Tick(1);
        int coin = PlayerPrefs.GetInt("coin");
        Tap("AchivmentManager.openPanelAchivment");
        AchivmentManager m = Find<AchivmentManager>();
        // Back on the menu, row 2 waits to be collected.
        Assert.True(m.achivmentRow[2].activeSelf);
        Tap("AchivmentManager.getCoinAchivment", "2");
        // The second call pays nothing: the total rises by 40 once, the label matches and the row
        // hides.
        Tap("AchivmentManager.getCoinAchivment", "2");
        Assert.Equal(coin + 40, PlayerPrefs.GetInt("coin"));
        Assert.Equal((coin + 40).ToString(), Label(m.txtCoin));
        Assert.False(m.achivmentRow[2].activeSelf);
    }

    [Fact]
    public void TheAchievementsScreenEarnsTheBallCollectorAtFiveBallsBoughtAndPaysItOnce()
    {
        PlayerPrefs.SetInt("achivment3", 5);
        PlayerPrefs.SetInt("coin", 100);
        Load("MainMenu");
        Tick(0.1f);
        // Opening the screen earns achievement 3 by itself, setting questGet3 to 1 and showing the
        // earned prefab.
        Tap("AchivmentManager.openPanelAchivment");
        AchivmentManager m = Find<AchivmentManager>();
        Assert.Equal(1, PlayerPrefs.GetInt("questGet3"));
        Assert.True(m.ahcivmentgetPrefab.activeSelf);
        Tap("AchivmentManager.getCoinEarn");
        // The second call pays nothing: 100 + 50 = 150.
        Tap("AchivmentManager.getCoinEarn");
        Assert.Equal(150, PlayerPrefs.GetInt("coin"));
        Assert.Equal("150", Label(m.txtCoin));

        Restart();
        Tap("AchivmentManager.openPanelAchivment");
        Assert.False(Find<AchivmentManager>().achivmentRow[3].activeSelf);
        // Once collected, questGet3 is 2 and the row stays hidden on the next start.
        Assert.Equal(2, PlayerPrefs.GetInt("questGet3"));
    }

    // 14. Modes and returns
    [Fact]
    public void ATimedStartStoresTenAndOpensTheCoreGameBehindTheLoadingPanel()
    {
        Load("MainMenu");
        Tick(1);
        // Time 10 is stored and the loading panel shows at once; the scene switches a second
        // later.
        Tap("MainController.startGameTime");
        Assert.Equal(10, PlayerPrefs.GetInt("Time"));
        Assert.True(Shown("panelGotoSence"));
        Tick(1);
        Assert.Equal("GamePlay", Engine.ActiveScene);
    }

    [Fact]
    public void ADafeChallengeStoresOnlyItsFlagAndOpensTheChallenge()
    {
        // Move and Object start at 1 so their clearing can be seen.
        PlayerPrefs.SetInt("Move", 1);
        PlayerPrefs.SetInt("Object", 1);
        Load("MainMenu");
        Tick(1);
        Tap("MainController.startChallenge", "Dafe");
        Tick(1);
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("Dafe"), PlayerPrefs.GetInt("Move"), PlayerPrefs.GetInt("Object")));
        Assert.Equal("GamePlayChallenge", Engine.ActiveScene);
    }

    // A flag left by another scene is acted on by the next menu start only. With 400 coins,
    // the stored tier 2 (stake 500) of restartOnlone shows the no-coin panel.
    [Theory]
    [InlineData("restart", "GamePlay", null)]
    [InlineData("restartChallenge", "GamePlayChallenge", null)]
    [InlineData("restartOnlone", "panelNoCoin", null)]
    [InlineData("openRanking", "panelLeaderBoard", "fill_ranking_goal.php")]
    [InlineData("openRankingOnline", "panelLeaderBoard", "fill_ranking_goal.php")]
    [InlineData("openRankingMove", "panelRankingChallenge", "fill_ranking_move.php")]
    [InlineData("openRankingDafe", "panelRankingChallenge", "fill_ranking_dafe.php")]
    [InlineData("openRankingObject", "panelRankingChallenge", "fill_ranking_object.php")]
    public void AFlagLeftByAnotherSceneIsActedOnOnce(string flag, string shown, string ranking)
    {
        PlayerPrefs.SetInt(flag, 1);
        PlayerPrefs.SetInt("modelgame", 2);
        // 400 coins, below tier 2's stake, so the online restart meets the no-coin panel.
        PlayerPrefs.SetInt("coin", 400);
        // The ranking's request count before the starts, or 0 when the flag opens none.
        int loads = ranking == null ? 0 : Server.Count(ranking);
        // Two menu starts: the first acts on the flag and the second does not, and the request
        // count stays at baseline + 1 after both, so the second start asks for nothing.
        for (int start = 0; start < 2; start++)
        {
            Load("MainMenu");
            Tick(1);
            // Restart flags are judged by the active scene, the others by whether the named panel
            // is shown.
            bool acted = shown.StartsWith("GamePlay") ? Engine.ActiveScene == shown : Shown(shown);
            Assert.Equal(start == 0, acted);
            if (ranking != null) Assert.Equal(loads + 1, Server.Count(ranking));
        }
    }
}
