// The birth-date picker: opened as a caller would, driven by console drags.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Same "engine" collection, so these run one at a time with the other in-process tests.
/// </summary>
[Collection("engine")]
public class CallenderTests
{
    const string Selected = "color(0.2,0.6,1)";
    /// <summary>
    /// xUnit builds a new instance per test, so each test starts with an empty list of callback
    /// calls.
    /// </summary>
    readonly List<string> calls = new List<string>();

    void Open()
    {
        HomeScene.Register();
        CallenderPrefab.Register();
        Engine.Reset();
        // The callback is installed before Open and records each date as day/month/year.
        Callender.CallenderCallback = (d, m, y) => calls.Add(d + "/" + m + "/" + y);
        // Years 1900 to 2016 inclusive, the 117 items the first test checks.
        Callender.Open(1900, 2016);
    }

    static void Do(params string[] lines)
    {
        // For "wait 0.5", Substring(5) leaves "0.5", parsed with the invariant culture so a
        // comma-decimal locale does not misread it.
        foreach (string l in lines)
            if (l.StartsWith("wait")) Engine.Run(float.Parse(l.Substring(5), System.Globalization.CultureInfo.InvariantCulture));
            else GameConsole.Execute(l);
    }

    static string[] Lines() { return GameConsole.Screen().Split('\n'); }
    /// <summary>
    /// The text between the first pair of double quotes.
    /// </summary>
    static string Text(string line) { return line.Split('"')[1]; }
    static List<string> Texts(string column)
    {
        // Lines such as "yeartext ..." for the named column.
        return Lines().Where(l => l.TrimStart().StartsWith(column + "text")).Select(Text).ToList();
    }
    // The texts of the column's items in the selected colour, and where they sit.
    static List<string> Chosen(string column)
    {
        string[] ls = Lines();
        List<string> chosen = new List<string>();
        // The item line carries the colour and the next line its text and position, so the loop
        // stops one line early; "1900 @(590, 640)" is a typical result.
        for (int i = 0; i < ls.Length - 1; i++)
            if (ls[i].Contains(column + "item(Clone)") && ls[i].Contains(Selected))
                chosen.Add(Text(ls[i + 1]) + ls[i + 1].Substring(ls[i + 1].IndexOf(" @(")));
        return chosen;
    }

    [Fact]
    public void OpenShowsYearsThenMonthsThenDays()
    {
        Open();
        // At 0.02 s only the years are filled; by 0.5 s the month and day columns follow, with
        // 1900 and day 1 chosen.
        Do("wait 0.02");
        Assert.Equal(Enumerable.Range(1900, 117).Select(y => y.ToString()), Texts("year"));
        Assert.Empty(Texts("month"));
        Assert.Empty(Texts("day"));
        Do("wait 0.5");
        // y 640 is where a chosen item sits.
        Assert.Equal(new[] { "1900 @(590, 640)" }, Chosen("year"));
        Assert.Equal(Enumerable.Range(1, 12).Select(m => m.ToString()), Texts("month"));
        Assert.Equal(Enumerable.Range(1, 31).Select(d => d.ToString()), Texts("day"));
        Assert.Equal(new[] { "1 @(130, 640)" }, Chosen("day"));
    }

    // Item k of the column is off the bar by the offset (items are 80 apart, the bar 60 high) as a
    // slow fling ends.
    static void Fling(string column, int k, float offset = 0)
    {
        ScrollRect scroller = GameConsole.Find(column + "column").GetComponent<ScrollRect>();
        // E.g. k 6 with offset 0 puts the content at y 520; the small velocity lets the scroll end
        // at once so the snap runs.
        scroller.content.anchoredPosition = new Vector2(0, 40 + k * 80 + offset);
        scroller.velocity = new Vector2(0, 5);
    }

    [Fact]
    public void DragScrollsThenSnapsWithinFirstAndLast()
    {
        Open();
        Do("wait 0.5", "drag yearcolumn 0 300");
        // At 0.5 s the glide still runs: 1904 is coloured but sits at y 630.
        Assert.Equal(new[] { "1904 @(590, 630)" }, Chosen("year")); // moved 300, gliding on
        Do("wait 2.5");
        // Once it stops, it snaps to 1907 on the bar at y 640.
        Assert.Equal(new[] { "1907 @(590, 640)" }, Chosen("year"));
        Do("drag monthcolumn 0 1200", "wait 0.5");
        // Far drags clamp to the last and the first month.
        Assert.Equal(new[] { "12 @(360, 640)" }, Chosen("month"));
        Do("drag monthcolumn 0 -1200", "wait 0.5");
        Assert.Equal(new[] { "1 @(360, 640)" }, Chosen("month"));
    }

    [Fact]
    public void DayColumnFollowsTheChosenMonth()
    {
        Open();
        // A 3-unit drag ends on the second month; with 1900 that is February, 28 days.
        Do("wait 0.5", "drag monthcolumn 0 3", "wait 2.5");
        Assert.Equal(28, Texts("day").Count);
        // The year drag lands on a leap year, so the day drag to the end reaches 29.
        Do("drag yearcolumn 0 75", "wait 2.5", "drag daycolumn 0 2400", "wait 0.5");
        Assert.Equal(new[] { "29 @(130, 640)" }, Chosen("day"));
        // Back to 1900: the list drops to 28 days and the chosen day falls back to 28.
        Do("drag yearcolumn 0 -75", "wait 2.5");
        Assert.StartsWith("1900 ", Chosen("year")[0]);
        Assert.Equal(28, Texts("day").Count);
        Assert.Equal(new[] { "28 @(130, 640)" }, Chosen("day"));
    }

    [Fact]
    public void FirstMonthShorterThan31HidesTheDaysItLacks()
    {
        Open();
        Do("wait 0.04"); // the month column has just appeared, the day column not yet
        // Item 1 is February.
        Fling("month", 1);
        Do("wait 1");
        Assert.StartsWith("2 ", Chosen("month")[0]);
        Assert.Equal(Enumerable.Range(1, 28).Select(d => d.ToString()), Texts("day"));
    }

    /// <summary>
    /// 1900 is not a leap year (divisible by 100, not 400), 1904 and 2000 are, 2003 is not; April
    /// has 30 days and December 31.
    /// </summary>
    [Theory]
    [InlineData(0, 1, "1900", "2", 28)]
    [InlineData(4, 1, "1904", "2", 29)]
    [InlineData(100, 1, "2000", "2", 29)]
    [InlineData(103, 1, "2003", "2", 28)]
    [InlineData(0, 3, "1900", "4", 30)]
    [InlineData(116, 11, "2016", "12", 31)]
    public void MonthLengthShownByYear(int yearItem, int monthItem, string year, string month, int days)
    {
        Open();
        Do("wait 0.5");
        Fling("year", yearItem);
        Do("wait 1");
        Fling("month", monthItem);
        Do("wait 1");
        Assert.StartsWith(year + " ", Chosen("year")[0]);
        Assert.StartsWith(month + " ", Chosen("month")[0]);
        Assert.Equal(Enumerable.Range(1, days).Select(d => d.ToString()), Texts("day"));
    }

    /// <summary>
    /// ±35 is under half the 80 spacing, so the snap stays on item 6, 1906; ±45 crosses the halfway
    /// point and moves to 1907 or 1905.
    /// </summary>
    [Theory]
    [InlineData(35, "1906")]
    [InlineData(-35, "1906")]
    [InlineData(45, "1907")]
    [InlineData(-45, "1905")]
    public void SnapChoosesTheNearestItem(float offset, string year)
    {
        Open();
        Do("wait 0.5");
        Fling("year", 6, offset);
        Do("wait 0.02");
        // Still moving at 0.02 s, so nothing is coloured yet.
        Assert.Empty(Chosen("year"));
        Do("wait 1");
        Assert.Equal(new[] { year + " @(590, 640)" }, Chosen("year"));
    }

    [Fact]
    public void ClosePassesTheDateOnceAndRemovesThePicker()
    {
        Open();
        Do("wait 0.5", "drag yearcolumn 0 300", "wait 2.5", "drag monthcolumn 0 3", "wait 2.5", "click closecallender", "wait 1");
        // Exactly one call, with day 1, month 2, year 1907.
        Assert.Equal(new[] { "1/2/1907" }, calls);
        Assert.Null(GameConsole.Find("CALLENDER(Clone)"));
        // The callback is cleared after use.
        Assert.Null(Callender.CallenderCallback);
    }
}
