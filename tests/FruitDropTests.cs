// Fruit Drop: the jobs played as the start command runs the game, and the rules under them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LitJson;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// These tests drive the game only through Play.Game and Session, not the in-process Engine shared
/// by the "engine" collection.
/// </summary>
public class FruitDropTests
{
    // The baskets that took the fruits, in the order they fell: the level lists its fallen fruits last, in that order.
    internal static string[] Order(string screen)
    {
        // Only the text from the last level line on is searched.
        string level = screen.Substring(screen.LastIndexOf("\nLevel"));
        // A fruit at y −3 has landed; its x gives the basket as round(x / 1.1 + 3.5), so x −2.75
        // is basket1 and x 1.65 is basket5.
        return Regex.Matches(level, @"fruit_\d+ \S+ @\((\S+), -3\)")
            .Select(m => "basket" + (int)Math.Round(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) / 1.1f + 3.5f)).ToArray();
    }

    /// <summary>
    /// One click line per name, e.g. "click basket1\nclick basket3".
    /// </summary>
    static string Clicks(IEnumerable<string> names) { return string.Join("\n", names.Select(n => "click " + n)); }

    [Fact]
    public void HelpShowsOnFirstGameAndDontShowAgainLastsAfterRestart()
    {
        // One prefs file shared by both runs, so the "don't show" choice must carry over.
        string prefs = Play.NewPrefs();
        // Screens 1 to 4: help up, box ticked, help closed, and the game entered again from Home.
        string o = Play.Game("click fdrop\nclick easy\nscreen\nclick dontshow\nscreen\nclick closehelp\nscreen\nclick home\nclick fdrop\nclick easy\nscreen", prefs: prefs);
        Assert.Contains("helptitle \"FRUIT DROP\"", Play.Screen(o, 1));
        Assert.DoesNotContain("dontshowcheck", Play.Screen(o, 1));
        Assert.Contains("dontshowcheck", Play.Screen(o, 2));
        Assert.DoesNotContain("helppanel", Play.Screen(o, 3));
        Assert.Contains("tapscreen [button]", Play.Screen(o, 3));
        Assert.DoesNotContain("helppanel", Play.Screen(o, 4));
        string again = Play.Game("click fdrop\nclick easy\nscreen", prefs: prefs);
        Assert.DoesNotContain("helppanel", Play.Screen(again, 1));
        Assert.Contains("tapscreen [button]", Play.Screen(again, 1));
    }

    [Fact]
    public void PlayFallReplayGoTapsAllRightThenNextLevelHasMoreFruits()
    {
        // One game process for the whole test, so state carries from one batch to the next.
        using (Session s = new Session())
        {
            s.Do("click fdrop\nclick easy\nclick closehelp\nclick tapscreen\nwait 0.5");
            // Eight seconds let the three easy fruits fall.
            string fallen = s.Do("wait 8\nscreen");
            string[] order = Order(fallen);
            Assert.Equal(3, order.Length);
            Assert.Equal(3, Regex.Matches(fallen, "sound: fruitFallSound").Count);
            Assert.Contains("replay [button]", fallen);
            // The baskets are not buttons until Go.
            Assert.DoesNotContain("basket1 [button]", fallen);
            // Replay clears the fallen fruits and hides Go until they fall again.
            string replay = s.Do("click replay\nscreen");
            Assert.Empty(Order(replay));
            Assert.DoesNotContain("go [button]", replay);
            // The replay drops the fruits into the same baskets in the same order.
            Assert.Equal(order, Order(s.Do("wait 8\nscreen")));
            Assert.Contains("basket1 [button]", s.Do("click go\nscreen"));
            // Six seconds let the check run after the taps.
            string done = s.Do(Clicks(order) + "\nscreen\nwait 6\nscreen");
            Assert.Contains("checkanswers \"Lets check your answer now...\"", done);
            // The first basket's text starts with 1, its place in the tap order.
            Assert.Contains(order[0] + "Text \"1", done);
            Assert.Contains(order[0] + "right1", done);
            Assert.DoesNotContain("wrong", done);
            Assert.Contains("heading \"Great Job!\"", done);
            // Three right taps at 5 points each.
            Assert.Contains("pointsvalue \"15\"", done);
            Assert.Contains("accuracyvalue \"100%\"", done);
            Assert.Contains("nextorretryText \"Next Level\"", done);
            // Level two drops four fruits.
            Assert.Equal(4, Order(s.Do("click nextorretry\nclick tapscreen\nwait 10\nscreen")).Length);
        }
    }

    [Fact]
    public void WrongOrderGivesOppsAndRetryPlaysTheSameLevel()
    {
        using (Session s = new Session())
        {
            string fallen = s.Do("click fdrop\nclick easy\nclick closehelp\nclick tapscreen\nwait 8\nclick go\nscreen");
            string[] order = Order(fallen), tapped = order.Reverse().ToArray();
            // A palindrome order such as basket2, basket5, basket2 reverses onto itself, so its
            // first two are swapped instead.
            if (tapped.SequenceEqual(order)) tapped = new[] { order[1], order[0], order[2] };
            string done = s.Do(Clicks(tapped) + "\nwait 6\nscreen");
            Assert.Contains("heading \"Opps!\"", done);
            Assert.Contains("wrong1", done);
            Assert.Contains("nextorretryText \"Retry\"", done);
            // E.g. "\nLevel1"; Retry must bring back the same level prefab.
            string level = Regex.Match(fallen, @"\nLevel\d").Value;
            string retry = s.Do("click nextorretry\nscreen");
            Assert.Contains(level + "(Clone)", retry);
            Assert.Contains("tapscreen [button]", retry);
            Assert.DoesNotContain("donedialog", retry);
            // The retried level again drops three fruits.
            Assert.Equal(3, Order(s.Do("click tapscreen\nwait 8\nscreen")).Length);
        }
    }

    [Fact]
    public void BrainiacOnlineStartsAtLevelFourWithTenPointsAFruit()
    {
        using (Session s = new Session(online: true))
        {
            // Twelve seconds cover the six fruits of the first hard level.
            string fallen = s.Do("click fdrop\nclick brainiac\nclick closehelp\nclick tapscreen\nwait 12\nclick go\nscreen");
            // The level prefab is one of Level3 to Level5.
            Assert.Matches(@"\nLevel[345]\(Clone\)", fallen);
            string[] order = Order(fallen);
            Assert.Equal(6, order.Length);
            string done = s.Do(Clicks(order) + "\nwait 10\nscreen");
            // Six right taps at 10 points each.
            Assert.Contains("pointsvalue \"60\"", done);
            Assert.Equal(7, Order(s.Do("click nextorretry\nclick tapscreen\nwait 12\nscreen")).Length);
        }
    }
}

// The game as the start command runs it, fed a batch of console lines at a time, so that a test can
// read the screen and tap as a player would; an unknown command marks the end of each batch's output.
sealed class Session : IDisposable
{
    /// <summary>
    /// The game process; its standard input and output serve as the console.
    /// </summary>
    readonly Process p;

    public Session(bool online = false)
    {
        // Game.dll is looked for beside the assembly that holds Play and run with dotnet.
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(Path.GetDirectoryName(typeof(Play).Assembly.Location), "Game.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        // WWW_SERVER carries the server address only for online sessions; each session also gets
        // its own new prefs file.
        info.Environment["WWW_SERVER"] = online ? Play.Url : null;
        info.Environment["PLAYERPREFS_FILE"] = Play.NewPrefs();
        p = Process.Start(info);
    }

    public string Do(string lines)
    {
        // "sync" is not a command, so the game's "unknown command: sync" reply marks the end of
        // this batch's output.
        p.StandardInput.Write(lines + "\nsync\n");
        // Flushing sends the lines before the read below blocks waiting for output.
        p.StandardInput.Flush();
        StringBuilder sb = new StringBuilder();
        // Also stops if the output ends.
        for (string l; (l = p.StandardOutput.ReadLine()) != null && l != "unknown command: sync";) sb.Append(l).Append('\n');
        return sb.ToString();
    }

    /// <summary>
    /// Closing input ends the game's command stream; the wait then collects the process before it
    /// is released.
    /// </summary>
    public void Dispose() { p.StandardInput.Close(); p.WaitForExit(); p.Dispose(); }
}

[Collection("engine")]
public class FruitDropRuleTests
{
    static FruitDropGameController Open(GAMEMODE mode)
    {
        // Help is turned off so the level starts without the help panel.
        HOME.ShowHelp = false;
        Play.Load("FruitDrop", GAMECATEGORY.FRUITDROP, mode);
        return FruitDropGameController.T;
    }

    // Starts the fall, lets it end, presses Go; the baskets that took the fruits, in order.
    static List<string> Fall(FruitDropGameController gc)
    {
        GameConsole.Execute("click tapscreen");
        // Twelve seconds outlast the longest fall in these tests.
        Engine.Run(12);
        GameConsole.Execute("click go");
        // The game's own list of baskets that took fruits, in fall order.
        return gc.basketsContainsFruits.ConvertAll(b => b.name);
    }

    static Basket B(string name) { return GameConsole.Find(name).GetComponent<Basket>(); }

    [Fact]
    public void ATapCountsOnlyInTheOrderTheFruitsFell()
    {
        FruitDropGameController gc = Open(GAMEMODE.EASY);
        List<string> order = Fall(gc);
        // Any basket other than the first one that took a fruit.
        string later = order.Find(n => n != order[0]);
        GameConsole.Execute("click " + later);
        Assert.Equal(0, gc.score);
        // The tap lands in a wrong box and scores nothing.
        Assert.Same(B(later).wrongBoxes[0], B(later).SelectedBoxes[0]);
        // Back undoes the wrong tap before the right one.
        GameConsole.Execute("click back");
        GameConsole.Execute("click " + order[0]);
        Assert.Same(B(order[0]).rightBoxes[0], B(order[0]).SelectedBoxes[0]);
        // Resets the engine for the next test in the collection.
        Engine.Reset();
    }

    [Fact]
    public void BackTakesBackTheLastTapAndItsScore()
    {
        FruitDropGameController gc = Open(GAMEMODE.EASY);
        List<string> order = Fall(gc);
        GameConsole.Execute("click " + order[0]);
        // A right tap in easy is worth 5.
        Assert.Equal(5, gc.score);
        Assert.Contains(order[0] + "Text \"1\"", GameConsole.Screen());
        GameConsole.Execute("click back");
        Assert.Equal(0, gc.score);
        Assert.Empty(gc.clickedBaskets);
        Assert.Empty(B(order[0]).SelectedBoxes);
        string screen = GameConsole.Screen();
        Assert.Contains(order[0] + "Text \"\"", screen);
        // With nothing left to undo, Back is hidden.
        Assert.DoesNotContain("back [button]", screen);
        GameConsole.Execute("click " + order[0]);
        Assert.Equal(5, gc.score);
        Engine.Reset();
    }

    /// <summary>
    /// Easy level 1 drops 3 fruits: 2 right × 5 = 10 and 2/3 = 66.67%; hard level 4 drops 6: 5
    /// right × 10 = 50 and 5/6 = 83.33%.
    /// </summary>
    [Theory]
    [InlineData(GAMEMODE.EASY, "10", "66.67%")]
    [InlineData(GAMEMODE.HARD, "50", "83.33%")]
    public void PointsAndAccuracyCountTheRightTaps(GAMEMODE mode, string points, string accuracy)
    {
        FruitDropGameController gc = Open(mode);
        List<string> order = Fall(gc);
        string last = order[order.Count - 1];
        List<string> before = order.GetRange(0, order.Count - 1);
        // A wrong basket: not the last fruit's basket and tapped fewer than twice before.
        string wrong = gc.baskets.Select(b => b.name).First(n => n != last && before.Count(x => x == n) < 2);
        foreach (string n in before.Append(wrong)) GameConsole.Execute("click " + n);
        // Ten seconds for the check and the done dialog.
        Engine.Run(10);
        string screen = GameConsole.Screen();
        Assert.Contains("pointsvalue \"" + points + "\"", screen);
        Assert.Contains("accuracyvalue \"" + accuracy + "\"", screen);
        Assert.Equal(order.Count - 1, gc.RightAnsCount());
        Assert.Contains("heading \"Opps!\"", screen);
        Engine.Reset();
    }

    /// <summary>
    /// Each entry is level, fruits, speed, delay and points per fruit: easy climbs from level 1 and
    /// holds at 3 with 5 fruits; hard climbs from 4 and holds at 8, the delay dropping 0.1 a level
    /// to 0.3.
    /// </summary>
    [Theory]
    [InlineData(GAMEMODE.EASY, "123", "1 3 7 0.7 5,2 4 7 0.6 5,3 5 8 0.6 5,3 5 8 0.6 5")]
    [InlineData(GAMEMODE.HARD, "345", "4 6 8 0.7 10,5 7 9 0.6 10,6 8 10 0.5 10,7 9 11 0.4 10,8 10 12 0.3 10,8 10 12 0.3 10")]
    public void LevelSettingsAsLevelsGoUp(GAMEMODE mode, string prefabs, string expected)
    {
        FruitDropGameController gc = Open(mode);
        List<string> seen = new List<string>();
        foreach (string unused in expected.Split(','))
        {
            // Invariant formatting keeps the decimal point a dot.
            seen.Add(FormattableString.Invariant($"{gc.LevelNumber} {gc.fruitCountsToFall} {gc.fruitFallSpeed} {gc.fruitFallDelay} {gc.scoreIncrement}"));
            // Character 5 of "LevelN" is N, which must be among the listed prefab numbers.
            Assert.Contains(gc.level.name[5], prefabs);
            gc.OnNextGameStartClicked();
            // One frame lets the next level be set up.
            Engine.Frame();
        }
        Assert.Equal(expected, string.Join(",", seen));
        Engine.Reset();
    }

    // The last fruit of a level can fall too, not only when every fruit falls.
    [Fact]
    public void TheLastFruitCanFall()
    {
        bool seen = false;
        // Up to 50 seeds, stopping at the first that makes the level's last fruit fall.
        for (int seed = 0; seed < 50 && !seen; seed++)
        {
            Open(GAMEMODE.EASY);
            // Seeded after the load and before the tap, so each try runs the fall under a
            // different seed.
            UnityEngine.Random.InitState(seed);
            GameConsole.Execute("click tapscreen");
            Engine.Run(10);
            Transform level = UnityEngine.Object.FindObjectOfType<FruitDropLevel>().transform;
            // Children are ordered by the number after "fruit_", so fruit_10 follows fruit_9; a y
            // below 0 means it fell.
            seen = level.Cast<Transform>().OrderBy(t => int.Parse(t.name.Substring(6))).Last().position.y < 0;
        }
        // Reset before the assertion, so the engine is reset whether or not it passes.
        Engine.Reset();
        Assert.True(seen);
    }

    [Fact]
    public void ScoreGoesToTheServerWhenLoggedIn()
    {
        Play.LoggedIn(() =>
        {
            FruitDropGameController gc = Open(GAMEMODE.EASY);
            foreach (string n in Fall(gc)) GameConsole.Execute("click " + n);
            Engine.Run(10);
            // Reads the first easy game in the player's profile from the server as JSON.
            JsonData game = JsonMapper.ToObject(new WWW(WebServices.PROFILEURL()).text)["PROFILE"]["easy"]["game"][0];
            // Three right taps at 5 each.
            Assert.Equal("15", game["points"].ToString());
        });
    }
}
