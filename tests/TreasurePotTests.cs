// Treasure Pot, Easy (TPotEasy) and Brainiac (TpotHard). The jobs are played through the
// start's console; the rules under them are checked in-process on the same scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using LitJson;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Plays each job out of process through Play.Game, a console script run on the start command, and
/// checks the text that the "screen" commands print.
/// </summary>
public class TreasurePotTests
{
    /// <summary>
    /// Group 1 is the coin's place in the grid, 0 to 24 read row by row, and group 2 is the coin's
    /// value, taken from its sprite name.
    /// </summary>
    static readonly Regex Coin = new Regex(@"_(\d+) sprite:(\d+)");

    // The five column sums, then the five row sums, of the grid that a screen lists.
    static int[] LineSums(string screen)
    {
        // v holds the coin values by grid place; s holds the five column sums, then the five row
        // sums.
        int[] v = new int[25], s = new int[10];
        foreach (Match m in Coin.Matches(screen)) v[int.Parse(m.Groups[1].Value)] = int.Parse(m.Groups[2].Value);
        // Place i lies in column i % 5 and row i / 5. For example, place 7 adds its value to s[2]
        // (column 2) and to s[6] (row 1).
        for (int i = 0; i < 25; i++) { s[i % 5] += v[i]; s[5 + i / 5] += v[i]; }
        return s;
    }

    /// <summary>
    /// The round's target, parsed from the "You Need : N" text.
    /// </summary>
    static int Needed(string screen) { return int.Parse(Regex.Match(screen, "You Need : (\\d+)").Groups[1].Value); }

    /// <summary>
    /// Counts the coins lying at the pot's height, -2.4, at the given x: the coins that have fallen
    /// into the pot.
    /// </summary>
    static int InPot(string screen, string x) { return Regex.Matches(screen, @"_\d+ sprite:\d+ @\(" + x + @", -2\.4\)").Count; }

    [Fact]
    public void EasyTapToPlayChooseAColumnAndRetry()
    {
        // The six screens are: before the tap, the fresh grid, the grid after 2.5 s with the pot
        // shown, the chosen column after two taps, the end after 5 s, and the new round after
        // retry. Sliding to _22, a bottom-row coin, puts the pot under column 2.
        string o = Play.Game("click tpot\nclick easy\nscreen\nclick tapscreen\nscreen\nwait 2.5\nscreen\nslide pot _22\nwait 1\n"
            + "tap pot\ntap pot\nwait 0.3\nscreen\nwait 5\nscreen\nclick retry\nscreen");
        Assert.Contains("tapscreen [button]", Play.Screen(o, 1));
        string grid = Play.Screen(o, 2);
        Assert.Equal(25, Coin.Matches(grid).Count);
        Assert.DoesNotContain("tapscreen", grid);
        Assert.DoesNotContain("pot sprite", grid);
        // Easy lists column sums only, so the target's index must be a column from 0 to 4.
        int right = Array.IndexOf(LineSums(grid), Needed(grid));
        Assert.InRange(right, 0, 4);
        Assert.Contains("timetext \"Time : 0", Play.Screen(o, 3));
        Assert.Contains("pot sprite:tpot @(-2.17, -2.4)", Play.Screen(o, 3));
        // Column right holds places right, right+5, ... right+20. Those five coins are the ones
        // shown in plain white.
        Assert.Equal(5, Regex.Matches(Play.Screen(o, 4), @"_(" + right + "|" + (right + 5) + "|" + (right + 10) + "|" + (right + 15) + "|" + (right + 20)
            + @") sprite:\d+ color\(1,1,1\) alpha").Count);
        string end = Play.Screen(o, 5);
        // The pot was slid under column 2, so the round is won only when column 2 is the target's
        // column.
        bool won = right == 2;
        Assert.Contains(won ? "sound: rightRowCoins" : "sound: wrongRowCoins", o);
        Assert.Contains("sound: tpotcoinFall", o);
        Assert.Contains(won ? "gameoverheading \"Great Job!\"" : "gameoverheading \"Oops!\"", end);
        if (won) Assert.Matches("gameovermsg \"Tap to play again. You have completed the game in \\d+ seconds.\"", end);
        Assert.Equal(5, InPot(end, "-0.6"));
        // Sum pots are numbered from 1, so #(right+1) is the target's line and #3 is the chosen
        // column 2. The chosen pot turns green on a win and red on a loss.
        Assert.Contains("sumpot(Clone)#" + (right + 1) + " sprite:sumpot color(0,1,0)", end);
        Assert.Contains("sumpot(Clone)#3 sprite:sumpot color(" + (won ? "0,1,0" : "1,0,0") + ")", end);
        string again = Play.Screen(o, 6);
        Assert.DoesNotContain("tapscreen", again);
        Assert.Contains("You Need : ", again);
        Assert.Equal(25, Coin.Matches(again).Count);
    }

    [Fact]
    public void EasyTimeRunsOutAndHomeGoesBack()
    {
        // The 63 s wait outlasts the 60 s clock shown in the time text, so the round ends by
        // itself.
        string o = Play.Game("click tpot\nclick easy\nclick tapscreen\nwait 63\nscreen\nclick home\nscreen");
        Assert.Contains("gameoverheading \"Oops!\"", Play.Screen(o, 1));
        Assert.Contains("timetext \"Time : 60\"", Play.Screen(o, 1));
        Assert.DoesNotContain("pot sprite", Play.Screen(o, 1));
        Assert.Contains("HOME", Play.Screen(o, 2));
    }

    /// <summary>
    /// A row is chosen by tapping its sum pot, #8 for row index 7, which leaves the pot at x 1.83.
    /// A column is chosen by sliding, which leaves it at -0.6.
    /// </summary>
    [Theory]
    [InlineData("tap sumpot(Clone)#8\ntap sumpot(Clone)#8", 7, "1.83")]
    [InlineData("slide pot _22\nwait 1\ntap pot\ntap pot", 2, "-0.6")]
    public void BrainiacChooseARowOrAColumn(string choose, int line, string potX)
    {
        string o = Play.Game("click tpot\nclick brainiac\nclick tapscreen\nwait 0.1\nscreen\nwait 2.5\nscreen\n" + choose + "\nwait 5\nscreen", online: true);
        int[] sums = LineSums(Play.Screen(o, 1));
        // All ten line sums, columns and rows together, must differ, so the target names exactly
        // one line.
        Assert.Equal(10, sums.Distinct().Count());
        int right = Array.IndexOf(sums, Needed(Play.Screen(o, 1)));
        Assert.InRange(right, 0, 9);
        // Brainiac shows five more sum pots at x 1.83, the row sums beside the grid.
        Assert.Equal(5, Regex.Matches(Play.Screen(o, 2), @"sumpot\(Clone\)#\d+ @\(1\.83, ").Count);
        string end = Play.Screen(o, 3);
        bool won = right == line;
        Assert.Contains(won ? "gameoverheading \"Great Job!\"" : "gameoverheading \"Oops!\"", end);
        Assert.Equal(5, InPot(end, potX));
        Assert.Contains("pot sprite:tpot @(" + potX + ", -2.4)", end);
        Assert.Contains("sumpot(Clone)#" + (right + 1) + " sprite:sumpot color(0,1,0)", end);
        Assert.Contains("sumpot(Clone)#" + (line + 1) + " sprite:sumpot color(" + (won ? "0,1,0" : "1,0,0") + ")", end);
    }

    [Fact]
    public void SoundAndMusicOffMakeNoSound()
    {
        // Sound and music are switched off in settings before the game is opened.
        string o = Play.Game("click settings\nclick sound\nclick music\nclick closesettings\nclick tpot\nclick easy\nclick tapscreen\nscreen\n"
            + "wait 3\ntap pot\ntap pot\nwait 5\nscreen");
        // Only output from the game onwards is checked, so any sound made while clicking through
        // settings does not count.
        string game = o.Substring(o.IndexOf("> click tpot"));
        Assert.DoesNotContain("sound: ", game);
        Assert.DoesNotContain("bgmusic", Play.Screen(o, 1));
        Assert.Contains("gameoverheading", Play.Screen(o, 2));
        Assert.DoesNotContain("(Clone) @(0, 0)", Play.Screen(o, 2));
    }

}

/// <summary>
/// Runs in-process in the "engine" collection, which runs alone because these tests share the
/// engine's static state.
/// </summary>
[Collection("engine")]
public class TreasurePotRuleTests
{
    static void Load(string scene)
    {
        // These static flags are cleared before every load, so each scene starts with them false
        // whatever an earlier test left.
        TPotControllerEasy.tryAgain = TPotControllerhARD.tapToPlayAgain = false;
        Play.Load(scene, GAMECATEGORY.TREASUREPOT, scene == "TpotHard" ? GAMEMODE.HARD : GAMEMODE.EASY);
    }

    // The round's line sums (columns, then rows in Brainiac) and its target.
    static List<int> Sums(out int target)
    {
        TPotControllerhARD h = Object.FindObjectOfType<TPotControllerhARD>();
        TPotControllerEasy e = Object.FindObjectOfType<TPotControllerEasy>();
        // Only one of the two controllers is in the scene. Brainiac's numberSums is the column
        // sums followed by the row sums; Easy has column sums only.
        target = h != null ? h.targetNumberToFind : e.targetNumberToFind;
        return h != null ? h.numberSums : e.columSums;
    }

    // Starts a round and lets the timer run; for a win, until the target is a line of the kind chosen.
    static int Begin(bool hard, bool win, bool row)
    {
        // Reloads until the round fits. Losing rounds take the first round, while winning rounds
        // need the target on a line of the chosen kind.
        while (true)
        {
            Load(hard ? "TpotHard" : "TPotEasy");
            GameConsole.Execute("click tapscreen");
            Engine.Run(2.5f);
            int target;
            int right = Sums(out target).IndexOf(target);
            // Indices above 4 are rows. With row true, right 7 returns; right 2 reloads.
            if (!win || (right > 4) == row) return right;
        }
    }

    static void Choose(int line, float delay = 0)
    {
        // The delay runs first, so that two rounds can finish at different times.
        Engine.Run(delay);
        if (line < 5)
        {
            // Bottom-row coin 20+line lies in column line, so sliding to it places the pot under
            // that column.
            GameConsole.Execute("slide pot _" + (20 + line));
            Engine.Run(1);
            GameConsole.Execute("tap pot");
            GameConsole.Execute("tap pot");
        }
        else for (int i = 0; i < 2; i++) GameConsole.Execute("tap sumpot(Clone)#" + (line + 1));
        Engine.Run(5);
    }

    [Fact]
    public void ColumnSumsDifferAndTheCoinsShowTheirColumns()
    {
        // Twenty rounds, because each grid is random.
        for (int round = 0; round < 20; round++)
        {
            Load("TPotEasy");
            GameConsole.Execute("click tapscreen");
            TPotControllerEasy c = Object.FindObjectOfType<TPotControllerEasy>();
            Assert.Equal(5, c.columSums.Distinct().Count());
            Assert.Contains(c.targetNumberToFind, c.columSums);
            for (int j = 0; j < 5; j++)
            {
                Assert.Equal(c.columSums[j], c.ColumnNumbers[j].Sum());
                for (int i = 0; i < 5; i++)
                {
                    // gridCoins is indexed [row, column], while ColumnNumbers is indexed
                    // [column][row]. Both the coin's text and its sprite name must show its value.
                    Assert.Equal(c.ColumnNumbers[j][i].ToString(), c.gridCoins[i, j].transform.GetChild(0).GetComponent<TextMesh>().text);
                    Assert.Equal(c.ColumnNumbers[j][i].ToString(), c.gridCoins[i, j].GetComponent<SpriteRenderer>().sprite.name);
                }
            }
        }
    }

    [Fact]
    public void ClashingRowSumsRebuildTheGrid()
    {
        List<string> logs = new List<string>();
        Application.LogCallback keep = (m, s, t) => logs.Add(m);
        Application.logMessageReceived += keep;
        try
        {
            // Seeded rounds run until the game has logged that message at least once, so at least
            // one round that took that path is checked.
            for (int seed = 0; !logs.Contains("its here stucked"); seed++)
            {
                Load("TpotHard");
                UnityEngine.Random.InitState(seed);
                GameConsole.Execute("click tapscreen");
                TPotControllerhARD c = Object.FindObjectOfType<TPotControllerhARD>();
                Assert.Null(GameConsole.Find("tapscreen"));
                Assert.Equal(10, c.numberSums.Distinct().Count());
                // numberSums is exactly the column sums followed by the row sums.
                Assert.Equal(c.columSums.Concat(c.rowSums), c.numberSums);
                // Row i sums entry i of every column.
                for (int i = 0; i < 5; i++) Assert.Equal(c.rowSums[i], Enumerable.Range(0, 5).Sum(j => c.ColumnNumbers[j][i]));
                Assert.Contains(c.targetNumberToFind, c.numberSums);
            }
        }
        finally { Application.logMessageReceived -= keep; }
    }

    [Theory]
    [InlineData(false, true, false)]
    [InlineData(false, false, false)]
    [InlineData(true, true, false)]
    [InlineData(true, false, false)]
    [InlineData(true, true, true)]
    [InlineData(true, false, true)]
    public void ChosenLineAgainstTheRightOne(bool hard, bool win, bool row)
    {
        int right = Begin(hard, win, row);
        // A losing pick is the next line of the same kind, wrapping. Column 4 gives 0; row 9 gives
        // 5 + 0 = 5; row 7 gives 5 + 3 = 8.
        int pick = win ? right : (row ? 5 : 0) + (right + 1) % 5;
        Choose(pick);
        // Only a column choice moves the pot, so its index is checked for columns alone.
        if (!row) Assert.Equal(pick, Object.FindObjectOfType<PotDragger>().positionIndex);
        CoinsGrideCreater g = Object.FindObjectOfType<CoinsGrideCreater>();
        // Columns then rows, so the list index matches right and pick.
        List<GameObject> lines = g.bottomSums.Concat(g.sideSums).ToList();
        Assert.True(lines[right].GetComponent<SpriteRenderer>().color == Color.green);
        Assert.True(lines[pick].GetComponent<SpriteRenderer>().color == (win ? Color.green : Color.red));
        Assert.Contains(win ? "\"Great Job!\"" : "\"Oops!\"", GameConsole.Screen());
    }

    // Any line can hold the target: the last column in Easy, the bottom row in Brainiac too.
    [Theory]
    [InlineData("TPotEasy", 4)]
    [InlineData("TpotHard", 9)]
    public void TheLastLineCanBeTheTarget(string scene, int last)
    {
        bool seen = false;
        // Tries up to 100 seeds for a round whose target is the last line.
        for (int seed = 0; seed < 100 && !seen; seed++)
        {
            Load(scene);
            UnityEngine.Random.InitState(seed);
            GameConsole.Execute("click tapscreen");
            int target;
            seen = Sums(out target).IndexOf(target) == last;
        }
        Assert.True(seen);
    }

    static JsonData Profile()
    {
        // The third entry of the profile's easy game list, as the server reports it.
        return JsonMapper.ToObject(new WWW(WebServices.PROFILEURL()).text)["PROFILE"]["easy"]["game"][2];
    }

    [Fact]
    public void ScoreSentOnAWinAndOnALoss()
    {
        Play.LoggedIn(() =>
        {
            // The target is read before choosing, since the round it belongs to ends with the
            // choice.
            int right = Begin(false, true, false), target;
            Sums(out target);
            Choose(right);
            int t1 = Mathf.RoundToInt(Object.FindObjectOfType<TPotControllerEasy>().finishedTime);
            Assert.Equal(target.ToString(), (string)Profile()["points"]);
            Assert.Equal(t1.ToString(), (string)Profile()["points2"]);

            // A lost round, delayed 3 s more so that its time differs. The points keep the first
            // round's target, and points2 becomes the mean of both times rounded to two places: 4
            // and 7 give "5.5".
            Choose((Begin(false, false, false) + 1) % 5, 3);
            int t2 = Mathf.RoundToInt(Object.FindObjectOfType<TPotControllerEasy>().finishedTime);
            Assert.NotEqual(t1, t2);
            Assert.Equal(target.ToString(), (string)Profile()["points"]);
            Assert.Equal(Math.Round((t1 + t2) / 2.0, 2).ToString(CultureInfo.InvariantCulture), (string)Profile()["points2"]);
        });
    }
}
