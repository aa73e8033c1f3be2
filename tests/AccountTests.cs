// The account, profile, leaderboard and score jobs through the start's console against the
// server stand-in (lines split at ';'); users and scores that a job only reads are seeded over HTTP.
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;

public class AccountTests
{
    static readonly HttpClient http = new HttpClient();
    internal static string S { get { return Play.Url; } }
    /// <summary>
    /// The ages text follows minage=, so the default sends minage=21&amp;maxage=25. The id comes
    /// from the reply's UserID field and is empty if the reply has none.
    /// </summary>
    internal static string User(string server, string name, string ages = "21&maxage=25")
    {
        string r = http.GetStringAsync(server + "/app/apis/register?username=" + name + "&email=" + name + "@example.com&password=pw&minage=" + ages).Result;
        return Regex.Match(r, "\"UserID\":\"(\\d+)\"").Groups[1].Value;
    }
    static void Score(string server, object id, int game, int mode, int points, int time, int accuracy)
    {
        _ = http.GetStringAsync($"{server}/app/apis/savescore?userid={id}&game={game}&mode={mode}&points={points}&time={time}&accuracy={accuracy}&won=1").Result;
    }
    /// <summary>
    /// Twelve hex digits of a new Guid give each test its own name and e-mail, with no spaces,
    /// which register refuses.
    /// </summary>
    internal static string Name() { return "u" + Guid.NewGuid().ToString("N").Substring(0, 12); }
    /// <summary>
    /// Clicks past the message that the profile button shows, logs in with the password that User
    /// seeds, dismisses the success message, then waits 0.1.
    /// </summary>
    internal static string Login(string n) { return "click profile;click OK;click loginexisting;type email " + n + "@example.com;type password pw;click login;click OK;wait 0.1;"; }
    /// <summary>
    /// Each ';' becomes a line break, giving one command per line. env lists variable names and
    /// values in pairs, as FacebookLogin passes FB_USER_ID and FB_FIRST_NAME.
    /// </summary>
    static string Game(string lines, params string[] env) { return Play.Game(lines.Replace(';', '\n'), true, null, env); }
    static string Sc(string o, int n) { return Play.Screen(o, n); }
    /// <summary>
    /// Gives an empty string when the screen shows no message, as FacebookLogin's unset case
    /// expects for screen 2.
    /// </summary>
    static string Msg(string o, int n) { return Regex.Match(Sc(o, n), "message \"(.*)\"").Groups[1].Value; }

    [Theory]
    [InlineData("tpot", "TpotHard")]
    [InlineData("fdrop", "FruitDrop")]
    [InlineData("pball", "BallPuzzle")]
    public void BrainiacPlaysTheAdThenLoadsTheHardScene(string game, string scene)
    {
        string o = Game("click " + game + ";click brainiac;screen");
        Assert.Contains("ad: rewardedVideo shown", o);
        // Screen 1 comes after the rewarded ad and must show the game's hard scene, not the home
        // screen.
        Assert.DoesNotContain("HOME @", Sc(o, 1));
        Assert.Contains(scene, Sc(o, 1));
    }

    [Fact]
    public void RegisterRefusesBadFieldsThenOpensLogin()
    {
        // Each screen follows one register click, and each step fixes one field: a name with a
        // space, an e-mail with no domain, no password, no age group, then success.
        string n = Name(), o = Game("click leaderboard;click OK;type username a b;click register;screen;click OK;type username " + n
            + ";type email bad@;click register;screen;click OK;type email " + n + "@example.com;click register;screen;click OK"
            + ";type password pw;click register;screen;click OK;click selectagegroup;click 21-25;click register;screen");
        Assert.Equal(new[] { "Spaces are not allowed in user name.", "Please select a valid email.", "Please select a password.",
            "Please fill all the data", "You are registered successfully." }, Enumerable.Range(1, 5).Select(i => Msg(o, i)));
        Assert.Contains("LOGINSCREEN", Sc(o, 5));
        Assert.DoesNotContain("REGISTERSCREEN", Sc(o, 5));
    }

    [Fact]
    public void LoginRefusesThenLogsInAndFillsTheUser()
    {
        // The script tries a malformed e-mail, then a missing password, a wrong password and the
        // right one; screens 5 and 6 show the profile and the leaderboard after login.
        string n = Name(), id = User(S, n), o = Game("click profile;click OK;click loginexisting;type email bad;click login;screen;click OK;type email "
            + n + "@example.com;click login;screen;click OK;type password x;click login;screen;click OK;type password pw;click login;screen"
            + ";click OK;wait 0.1;click profile;screen;click home;click leaderboard;screen");
        Assert.Equal(new[] { "email address is invalid.", "Please fill all the data", "Please enter valid email and password.",
            "You are logged in successfully." }, Enumerable.Range(1, 4).Select(i => Msg(o, i)));
        Assert.DoesNotContain("LOGINSCREEN", Sc(o, 4));
        Assert.Contains("log: {\"usermail\":\"" + n + "@example.com\",\"UserName\":\"" + n + "\",\"AgeGroup\":\"21-25\"", o);
        Assert.Contains("username \"" + n + "\"", Sc(o, 5));
        Assert.Contains("leaderboardtitle", Sc(o, 6));
    }

    [Fact]
    public void ResetPasswordRefusesUnknownThenReturnsToLogin()
    {
        string n = Name(), id = User(S, n), o = Game("click profile;click OK;click loginexisting;click forgotpassword;type resetemail " + Name()
            + "@example.com;click submit;screen;click OK;type resetemail " + n + "@example.com;click submit;screen;click OK;screen");
        Assert.Equal("email address is invalid.", Msg(o, 1));
        Assert.Equal("Please check your email to recover your password", Msg(o, 2));
        Assert.Contains("loginwindow", Sc(o, 3));
        Assert.DoesNotContain("resetwindow", Sc(o, 3));
    }

    [Theory]
    [InlineData("new")]
    [InlineData("existing")]
    [InlineData("unset")]
    public void FacebookLogin(string user)
    {
        string id = Guid.NewGuid().ToString("N"), first = Name();
        // For the existing case, an account is registered with an e-mail and password built from
        // the id, in group 21-25, so the login finds a user.
        if (user == "existing") http.GetStringAsync(S + "/app/apis/register?username=x" + first + "&email=brainuseremail" + id + "@renreren.com&password=" + id + "&minage=21&maxage=25").Wait();
        string o = Game("click profile;click OK;click fblogin;screen;click fb31-40;click closeagegroup;wait 0.1;screen;click OK;screen"
            + ";click continue;click profile;wait 0.1;screen", "FB_USER_ID", user == "unset" ? null : id, "FB_FIRST_NAME", first);
        // Only a new user gets the age-group selector. That shifts its success message to screen
        // 2, with the chosen 31-40 on screen 4. An existing user gets the message on screen 1 and
        // keeps 21-25.
        Assert.Equal(user == "new", o.Contains("FbAgeGroupSelecter"));
        Assert.Equal(user == "unset", Sc(o, 3).Contains("REGISTERSCREEN"));
        // With no id no login happens: screen 2 has no message and screen 3 is the register
        // screen.
        if (user == "unset") Assert.Equal("|You are not logged in, please login or create an account.", Msg(o, 2) + "|" + Msg(o, 4));
        else
        {
            Assert.Equal("You are logged in successfully.", Msg(o, user == "new" ? 2 : 1));
            Assert.Contains("agegroup \"" + (user == "new" ? "31-40" : "21-25"), Sc(o, 4));
        }
    }

    [Fact]
    public void ProfileShowsServerFiguresAndBrainiacTab()
    {
        string n = Name(), id = User(S, n, "31&maxage=40");
        // Fruit drop (game 2) fills row 1. Its easy rounds 60/85 and 20/75 give 80 for both
        // figures, the sum of the points and the mean of the accuracy. Game 3 fills row 3 with its
        // points 25 and time 35.
        Score(S, id, 2, 0, 60, 0, 85);
        Score(S, id, 2, 0, 20, 0, 75);
        Score(S, id, 3, 0, 25, 35, 0);
        Score(S, id, 2, 1, 55, 0, 70);
        string o = Game(Login(n) + "click profile;screen;click hard;screen;click home;screen");
        foreach (string s in new[] { "username \"" + n, "agegroup \"31-40", "heading#1 \"FRUIT DROP", "points2label#1 \"ACCURACY%",
            "points#1 \"80", "points2#1 \"80", "points2label#3 \"AVG TIME", "points#3 \"25", "points2#3 \"35" })
            Assert.Contains(s + "\"", Sc(o, 1));
        // The hard tab shows the mode-1 round, 55 points at 70 accuracy. Game 3 has no hard round,
        // so it shows 0.
        foreach (string s in new[] { "hard \"BRANIAC\" color", "points#1 \"55\"", "points2#1 \"70\"", "points#3 \"0\"" })
            Assert.Contains(s, Sc(o, 2));
        Assert.DoesNotContain("PROFILE(Clone)", Sc(o, 3));
    }

    [Fact]
    public void LeaderboardBoardsTabsModesAndAgeGroups()
    {
        string n = Name(), id = User(S, n);
        // Game g gets 1000+g easy points, so fruit drop shows 1002 on the easy tab and 777 on the
        // hard one. A second user in the 50-100 band joins game 2.
        for (int g = 1; g <= 4; g++) Score(S, id, g, 0, 1000 + g, 30, 50);
        Score(S, id, 2, 1, 777, 0, 50);
        Score(S, User(S, Name(), "50&maxage=100"), 2, 0, 1, 0, 1);
        string o = Game(Login(n) + "click leaderboard;click memorybox;screen;click bottomback;click treasurepot;screen;click bottomback"
            + ";click puzzleball;screen;click bottomback;click fruitdrop;screen;click left;screen;click right;screen;click score#1;screen"
            + ";click hardtab;screen;click easytab;screen;click bottomback;screen;click home;screen");
        // Screen i+1 must show shows[i]: four game boards, then fruit drop's accuracy board
        // (left), the age-group board (right), one group's board, the hard and easy tabs, game
        // selection and the main screen.
        string[] shows = { "gamename \"Memory Box", "gamename \"Treasure Pot", "gamename \"Puzzle Ball", "gamename \"Fruit Drop",
            "Accuracy Leaderboard", "All age Groups", " Best in age group", "\"777\\n", "\"1002\\n", "gameselection", "mainscreen" };
        for (int i = 0; i < shows.Length; i++) Assert.Contains(shows[i], Sc(o, i + 1));
        Assert.Contains("\"" + n + "\"", Sc(o, 1));
        Assert.DoesNotContain("  board @", Sc(o, 10));
        Assert.DoesNotContain("LEADERBOARD", Sc(o, 11));
    }

    // The rules the jobs rest on. The server's replies to a register whose e-mail (1) or user name (2) is
    // taken, a login with an unknown e-mail (4) or a wrong password (8): the game's messages for them.
    [Theory]
    [InlineData(1, "E-mail is already registered.")]
    [InlineData(2, "The user name is already taken.")]
    [InlineData(3, "E-mail is already registered.")]
    [InlineData(4, "Please enter valid email and password.")]
    [InlineData(8, "Please enter valid email and password.")]
    public void RepliesGiveTheirMessages(int c, string message)
    {
        // Bit 1 reuses the seeded e-mail and bit 2 the seeded user name; with both (3) the e-mail
        // message wins. Case 4 logs in with an unused e-mail and case 8 with a wrong password.
        string n = Name(), other = Name(), id = User(S, n);
        string register = "click profile;click OK;type username " + ((c & 2) > 0 ? n : other) + ";type email " + ((c & 1) > 0 ? n : other)
            + "@example.com;type password pw;click selectagegroup;click 50+;click register;screen";
        string login = "click profile;click OK;click loginexisting;type email " + (c == 4 ? other : n) + "@example.com;type password "
            + (c == 8 ? "x" : "pw") + ";click login;screen";
        Assert.Equal(message, Msg(Game(c < 4 ? register : login), 1));
    }

    static string Col(string o, int n, string field)
    {
        // Joins, in screen order, the quoted value of each indented field line, with or without a
        // #index. Each value is cut at the first quote or backslash, so 777\n yields 777.
        return string.Join(",", Regex.Matches(Sc(o, n), "(?m)^ +" + field + "(?:#\\d+)? \"([^\"\\\\]*)").Select(m => m.Groups[1].Value));
    }

    // On a server stand-in of their own: users 1 a, 3 c (21-25), 2 b (50+), 4 d (41-49) and easy rounds
    // (user, game, points, time, accuracy); a logs in and plays the lines on a device whose locale
    // writes a decimal comma.
    static string Play4(string lines, params int[] rounds)
    {
        GameServer s = new GameServer(0);
        s.Start();
        for (int u = 0; u < 4; u++) User(s.Url, "abcd".Substring(u, 1), new[] { "21&maxage=25", "50&maxage=100", "21&maxage=25", "41&maxage=49" }[u]);
        for (int i = 0; i < rounds.Length; i += 5) Score(s.Url, rounds[i], rounds[i + 1], 0, rounds[i + 2], rounds[i + 3], rounds[i + 4]);
        // Stopping in finally releases the server even when the game run throws.
        try { return Play.Game((Login("a") + lines).Replace(';', '\n'), false, null, "WWW_SERVER", s.Url, "LC_ALL", "de_DE.UTF-8"); }
        finally { s.Stop(); }
    }

    [Fact]
    public void BoardOrderAndAgeGroupKeys()
    {
        string o = Play4("click leaderboard;click fruitdrop;screen;click left;screen;click right;screen;click score#1;screen;click right"
            + ";click score#2;screen;click bottomback;click treasurepot;click left;screen",
            1, 2, 50, 0, 80, 2, 2, 70, 0, 90, 3, 2, 30, 0, 95, 4, 2, 20, 0, 60, 1, 3, 30, 40, 0, 1, 3, 5, 45, 0, 2, 3, 20, 30, 0);
        Assert.Equal("b,a,c,d|70,50,30,20", Col(o, 1, "name") + "|" + Col(o, 1, "score"));
        // The accuracy board also sorts descending and adds a " %" suffix.
        Assert.Equal("c,b,a,d|95 %,90 %,80 %,60 %", Col(o, 2, "name") + "|" + Col(o, 2, "score"));
        // The age-group board keeps each group's best user, so a (50) beats c (30) in 21-25, and
        // sorts by points. score#1 then opens 50+, and score#2 opens 21-25 with both a and c.
        Assert.Equal("b,a,d|50+,21-25,41-49", Col(o, 3, "name") + "|" + Col(o, 3, "score"));
        Assert.Equal("b|50+", Col(o, 4, "name") + "|" + Col(o, 4, "agegroupsheader"));
        Assert.Equal("a,c|21-25", Col(o, 5, "name") + "|" + Col(o, 5, "agegroupsheader"));
        // The time board sorts ascending: b's 30 comes before a, whose 40 and 45 average 42.5,
        // written 42,5 under de_DE.
        Assert.Equal("b,a|30 Sec,42,5 Sec", Col(o, 6, "name") + "|" + Col(o, 6, "score"));
    }

    [Fact]
    public void ProfileRanksCountBetterUsers()
    {
        string o = Play4("click profile;screen", 1, 2, 50, 0, 80, 3, 2, 60, 0, 70, 2, 2, 90, 0, 85, 1, 3, 30, 40, 0, 3, 3, 20, 50, 0, 2, 3, 10, 35, 0);
        // A rank is one plus the number of better users. In fruit drop, c's 60 puts a second in
        // 21-25, and b and c put a third overall. In treasure pot a's 30 leads both. Rows with no
        // rounds show -.
        Assert.Equal("2,-,1,-|3,-,1,-", Col(o, 1, "agegrouprank") + "|" + Col(o, 1, "overallrank"));
        // For fruit drop this ranks accuracy: a's 80 beats c's 70 but not b's 85. For treasure pot
        // it ranks time, where lower wins: a's 40 beats c's 50 but not b's 35.
        Assert.Equal("1,-,1,-|2,-,2,-", Col(o, 1, "points2agegrouprank") + "|" + Col(o, 1, "points2overallrank"));
    }
}

// Jobs run in this process: a round's score sent as the game scenes send it, and the server stopping.
[Collection("engine")]
public class AccountEngineTests
{
    static string Run(string lines)
    {
        foreach (string l in lines.Split(';', StringSplitOptions.RemoveEmptyEntries)) GameConsole.Execute(l);
        return GameConsole.Screen();
    }

    static void Start(Action job)
    {
        // Engine and login state are static, so each job starts reset, logged out and pointed at
        // the shared server. The finally block undoes this for the next test; the engine
        // collection keeps these tests from running at once.
        Engine.Reset();
        STATICS.isLoggedIn = false;
        Environment.SetEnvironmentVariable("WWW_SERVER", Play.Url);
        try { Program.Start(); job(); }
        finally { Engine.Reset(); Environment.SetEnvironmentVariable("WWW_SERVER", null); }
    }

    [Fact]
    public void ScoreSenderSavesLoggedInRoundsOnly()
    {
        string n = AccountTests.Name(), id = AccountTests.User(Play.Url, n);
        Start(() =>
        {
            HOME.selectedGameName = GAMECATEGORY.FRUITDROP;
            HOME.selectedGameMode = GAMEMODE.EASY;
            // While logged out, sending leaves no scoresender on screen. After login the same call
            // does, and its 40 and 87.5 reach the profile's fruit drop row.
            ScoreSender.SendScore(500, 0, 90f, true);
            Assert.DoesNotContain("scoresender", GameConsole.Screen());
            Run(AccountTests.Login(n));
            Assert.Equal(n + "|21-25", STATICS.UserName + "|" + STATICS.AgeGroup);
            ScoreSender.SendScore(40, 0, 87.5f, true);
            Assert.Contains("scoresender", GameConsole.Screen());
            string profile = Run("wait 0.1;click profile;wait 0.1");
            Assert.Contains("points#1 \"40\"", profile);
            Assert.Contains("points2#1 \"87.5\"", profile);
            Assert.Matches("name(#\\d+)? \"" + n + "\"", Run("click home;click leaderboard;click fruitdrop;wait 0.1"));
        });
    }

    [Fact]
    public void ServerStoppedRegisterFailsOthersAskForConnection()
    {
        Start(() =>
        {
            Run("click profile;click OK");
            // This is changed after the start, so the test relies on each request reading
            // WWW_SERVER again.
            Environment.SetEnvironmentVariable("WWW_SERVER", "http://127.0.0.1:9");
            // Register reports an unknown error, while login, profile and leaderboard ask the
            // player to check the connection.
            Assert.Contains("\"Unknown error.\"", Run("type username zed;type email zed@example.com;type password pw;click selectagegroup;click 21-25;click register"));
            Assert.Contains("\"Check your internet connection.\"", Run("click OK;wait 3;click loginexisting;type email zed@example.com;type password pw;click login"));
            Assert.Contains("\"Please check your internet connection.\"", Run("click OK;click closelogin;click profile"));
            Assert.Contains("\"Please check your internet connection.\"", Run("click OK;click leaderboard"));
        });
    }
}
