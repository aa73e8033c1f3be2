// Ball Puzzle: the jobs played from the start command or, where a move depends on the
// random board, through the console in this process; and the rules under them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BoxCanvas;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Joining the "engine" collection makes xUnit run these tests one at a time with the other classes
/// in that collection, since the in-process tests below drive the static Engine and GameConsole.
/// </summary>
[Collection("engine")]
public class BallPuzzleTests
{
    /// <summary>
    /// Console lines that open the ball game in easy mode; the played-game tests append their own
    /// lines after these.
    /// </summary>
    const string Easy = "click pball\nclick easy\n";

    /// <summary>
    /// Pulls the slot values from lines such as value#3 "50", in screen order; only single-digit
    /// indexes after # match.
    /// </summary>
    static int[] Values(string screen)
    {
        return Regex.Matches(screen, "value#\\d \"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    }
    /// <summary>
    /// True only for exactly the five values 0, 5, 10, 50 and 100, each once; a repeat or a missing
    /// value fails the sorted comparison.
    /// </summary>
    static bool IsPermutation(int[] v) { return v.OrderBy(x => x).SequenceEqual(new[] { 0, 5, 10, 50, 100 }); }

    [Fact]
    public void EasyHelpShowsThenTapStartsA7x5BoardWithTheBallOnTopAndTheTimer()
    {
        // The four screen commands give screens 1 to 4: help up, help closed, board started, and
        // the same board two seconds later.
        string o = Play.Game(Easy + "screen\nclick closehelp\nscreen\nclick tapscreen\nscreen\nwait 2\nscreen");
        Assert.Contains("HelpScreenEasy", Play.Screen(o, 1));
        Assert.DoesNotContain("HelpScreenBrain", Play.Screen(o, 1));
        Assert.DoesNotContain("HelpScreenEasy", Play.Screen(o, 2));
        Assert.Contains("\"Tap to play\"", Play.Screen(o, 2));
        string s = Play.Screen(o, 3);
        Assert.DoesNotContain("tapscreen", s);
        HashSet<string> cells = new HashSet<string>();
        foreach (Match m in Regex.Matches(s, "box\\(Clone\\)#\\d+ sprite:box\\w+ @\\(([\\d.]+), ([\\d.]+)\\)"))
        {
            // Screen position to cell: x runs 150.5 + 110 × column and y runs 898 − 110 × row, so
            // (370.5, 788) is column 2, row 1; whole numbers within 5 columns and 7 rows prove the
            // 7x5 grid.
            float col = (float.Parse(m.Groups[1].Value) - 150.5f) / 110, row = (898 - float.Parse(m.Groups[2].Value)) / 110;
            Assert.True(col == (int)col && col >= 0 && col < 5 && row == (int)row && row >= 0 && row < 7, m.Value);
            // A false Add means two boxes share a cell.
            Assert.True(cells.Add(row + "," + col));
        }
        Match ball = Regex.Match(s, "ball sprite:ball @\\(([\\d.]+), ([\\d.]+)\\)");
        float bx = float.Parse(ball.Groups[1].Value);
        // The ball starts over column 1, 2 or 3 (x 260.5, 370.5 or 480.5), never over an edge
        // column.
        Assert.True(bx == 260.5f || bx == 370.5f || bx == 480.5f);
        // Row 0 sits at y 898; the range lets the ball be up to 38 below that centre and still
        // count as on top.
        Assert.InRange(float.Parse(ball.Groups[2].Value), 860, 898);
        // Keys are "row,column", so a ball at x 370.5 needs "1,2", a box directly under it.
        Assert.Contains("1," + (bx - 150.5f) / 110, cells);
        Assert.True(IsPermutation(Values(s)));
        Assert.Contains("\"Time : 0 Sec\"", s);
        Assert.Contains("\"Time : 2 Sec\"", Play.Screen(o, 4));
    }

    [Fact]
    public void BrainiacAfterTheAdShowsItsHelpAndStones()
    {
        string o = Play.Game("click pball\nclick brainiac\nscreen\nclick closehelp\nclick tapscreen\nscreen", online: true);
        Assert.Contains("HelpScreenBrain", Play.Screen(o, 1));
        Assert.DoesNotContain("HelpScreenEasy", Play.Screen(o, 1));
        Assert.Contains("sprite:stone", Play.Screen(o, 2));
    }

    [Fact]
    public void TimeUpEndsTheRoundWithOopsAndResetAndNextStartANewLevel()
    {
        // Reset at 3 seconds restarts the clock (screen 1 shows 0); 59 seconds later the round
        // still runs and 61 seconds after it time is up, so the limit lies between the two; Next
        // then deals a fresh board.
        string o = Play.Game(Easy + "click closehelp\nclick tapscreen\nwait 3\nclick reset\nscreen\nwait 59\nscreen\nwait 2\nscreen\nclick next\nscreen");
        Assert.Contains("\"Time : 0 Sec\"", Play.Screen(o, 1));
        Assert.DoesNotContain("donepanel", Play.Screen(o, 2));
        string s = Play.Screen(o, 3);
        Assert.Contains("log: time up", o);
        Assert.Contains("doneheader \"Oops!\"", s);
        Assert.Contains("\"You have lost the game.\\nClick on Next to try again!\"", s);
        Assert.Contains("points \"0\"", s);
        // The reset button is gone once the round has ended.
        Assert.DoesNotContain("reset", s);
        s = Play.Screen(o, 4);
        Assert.DoesNotContain("donepanel", s);
        Assert.Contains("\"Time : 0 Sec\"", s);
        // A "#1" suffix appears only when more than one box is active, so the new level has a full
        // board again.
        Assert.Contains("box(Clone)#1", s);
        Assert.True(IsPermutation(Values(s)));
    }

    // ---- in this process, through the console ----

    static void Begin(GAMEMODE mode)
    {
        // Loads the scene in this process, closes help, taps to start, then runs half a second so
        // the board and ball settle before a test reads them.
        Play.Load("BallPuzzle", GAMECATEGORY.BOXPUZZLE, mode);
        GameConsole.Execute("click closehelp");
        GameConsole.Execute("click tapscreen");
        Engine.Run(0.5f);
    }
    /// <summary>
    /// Every child of "boxes", hidden ones and stones included.
    /// </summary>
    static List<Transform> Boxes() { return GameConsole.Find("boxes").transform.Cast<Transform>().ToList(); }
    /// <summary>
    /// Inverse of the layout formula x = 55 + 110 × column, y = −55 − 110 × row; rounding lets a
    /// box caught between cells count as the nearer one, e.g. (275, −165) is (2, 1).
    /// </summary>
    static (int x, int y) Cell(Transform t) { return (Mathf.RoundToInt((t.localPosition.x - 55) / 110), Mathf.RoundToInt((-55 - t.localPosition.y) / 110)); }
    /// <summary>
    /// Null when no child of "boxes" sits on that cell.
    /// </summary>
    static Transform At(int col, int row) { return Boxes().FirstOrDefault(t => Cell(t) == (col, row)); }
    /// <summary>
    /// The console numbers only active boxes, 1-based in child order, and a lone active box carries
    /// no suffix, so the name is worked out from the current active set.
    /// </summary>
    static string Name(Transform t)
    {
        List<Transform> on = Boxes().Where(b => b.gameObject.activeSelf).ToList();
        return on.Count == 1 ? "box(Clone)" : "box(Clone)#" + (on.IndexOf(t) + 1);
    }
    static string Text(string name) { return GameConsole.Find(name).GetComponent<Text>().text; }

    // Lays the board out from rows of 'D' (the box it returns), 'B' (a box), 'S' (a cell no box may
    // enter), 'O' (the ball) and '.'; the other boxes are taken away.
    static Transform Layout(params string[] rows)
    {
        // The grid is row-major with five columns, cell r*5+c; every flag is cleared first so
        // cells of boxes hidden below do not stay taken.
        List<BoxGrid> grid = Singleton<BoxCanvas.BoxManager>.Instance.boxGridList;
        foreach (BoxGrid g in grid) { g.isEmpty = true; g.hasBall = false; }
        List<Transform> boxes = Boxes();
        // All boxes are hidden and then reused in child order for each 'B' or 'D'.
        foreach (Transform t in boxes) t.gameObject.SetActive(false);
        Transform dragged = null, ball = GameConsole.Find("ball").transform;
        int next = 0;
        for (int r = 0; r < rows.Length; r++)
            for (int c = 0; c < 5; c++)
            {
                Vector2 at = new Vector2(55 + 110 * c, -55 - 110 * r);
                char ch = rows[r][c];
                // The ball is moved, but its grid cell stays marked empty.
                if (ch == 'O') ball.localPosition = at;
                if (ch == '.' || ch == 'O') continue;
                // Both a box and an 'S' mark the cell taken; an 'S' simply gets no object.
                grid[r * 5 + c].isEmpty = false;
                if (ch == 'S') continue;
                // Throws if the rows ask for more boxes than the scene holds.
                Transform t = boxes[next++];
                t.gameObject.SetActive(true);
                t.localPosition = at;
                // The box's own row and column are set to match its new place; the rule theory
                // below checks these numbers alongside the position after a drag.
                t.GetComponent<Box>().rowNo = r;
                t.GetComponent<Box>().clmNo = c;
                if (ch == 'D') dragged = t;
            }
        // Half a second lets the game react to the new layout, such as the ball falling, before
        // the caller drags.
        Engine.Run(0.5f);
        // Null if the rows hold no 'D'.
        return dragged;
    }

    [Fact]
    public void BoxesDragAlongTheirRowAndSnap()
    {
        Begin(GAMEMODE.EASY);
        var ball = Cell(GameConsole.Find("ball").transform);
        Transform under = At(ball.x, 1);
        // Positive y drags upward, toward row 0, as the vertical rule case shows. Above this box
        // only the ball's cell is free, and a box stops one cell short of the last free cell, so
        // it stays where it was.
        GameConsole.Execute("drag " + Name(under) + " 0 110");
        Assert.Equal((ball.x, 1), Cell(under));
        // rows 2-6 hold 1 to 3 boxes each, so some box there has an empty cell beside it
        Transform box = Boxes().First(t => Cell(t).y > 1 && (Cell(t).x < 4 && At(Cell(t).x + 1, Cell(t).y) == null || Cell(t).x > 0 && At(Cell(t).x - 1, Cell(t).y) == null));
        var from = Cell(box);
        // Moves toward whichever side is empty, preferring the right.
        int dir = from.x < 4 && At(from.x + 1, from.y) == null ? 1 : -1;
        // 60 is past half of a 110 cell; the box is expected to settle exactly one cell over, its
        // x snapped to that cell's centre.
        GameConsole.Execute("drag " + Name(box) + " " + 60 * dir + " 0");
        Assert.Equal((from.x + dir, from.y), Cell(box));
        Assert.Equal(55 + 110 * (from.x + dir), box.localPosition.x);
    }

    [Fact]
    public void ABoxDraggedIntoTheBallPushesItOnAndTheBallFallsWhereTheCellUnderItIsFree()
    {
        Begin(GAMEMODE.EASY);
        // The dragged box at (0,0), the ball at (1,0), boxes at (0,1), (1,1), (3,1) and (2,2).
        Transform box = Layout("DO...", "BB.B.", "..B..");
        Transform ball = GameConsole.Find("ball").transform;
        // Pushing the box under the ball upward moves neither, as in the previous test.
        GameConsole.Execute("drag " + Name(At(1, 1)) + " 0 110");
        Assert.Equal((1, 1), Cell(At(1, 1)));
        Assert.Equal((1, 0), Cell(ball));
        // The box goes (0,0) to (1,0) and pushes the ball to (2,0); (2,1) is free so the ball
        // falls, and the box at (2,2) stops it on row 1.
        GameConsole.Execute("drag " + Name(box) + " 110 0");
        Engine.Run(1);
        Assert.Equal((1, 0), Cell(box));
        Assert.Equal(2, Ball().clmNo);
        Assert.Equal(1, Ball().rowNo);
    }
    // The old level's boxes, destroyed by the click, do not move the new level's ball.
    [Fact]
    public void ResetPutsTheNewLevelsBallOnTop()
    {
        Begin(GAMEMODE.EASY);
        // The ball starts on row 1 under a row of boxes, so row 0 after the reset can come only
        // from the new level's placement.
        Layout(".BBB.", "O....", "B....");
        GameConsole.Execute("click reset");
        Engine.Run(0.5f);
        Assert.Equal(0, Ball().rowNo);
    }
    /// <summary>
    /// The ball's own record of its row and column, which the tests compare with where it is drawn.
    /// </summary>
    static Ball Ball() { return GameConsole.Find("ball").GetComponent<Ball>(); }

    [Fact]
    public void BrainiacStonesStayPut()
    {
        Begin(GAMEMODE.HARD);
        // Stones are the children of "boxes" that carry no Box component.
        List<Transform> stones = Boxes().Where(t => t.GetComponent<Box>() == null).ToList();
        Assert.NotEmpty(stones);
        Assert.All(stones, t => Assert.Equal("stone", t.GetComponent<Image>().sprite.name));
        Vector3 at = stones[0].localPosition;
        // The console is expected to refuse to drag a stone; −110 would be one cell down.
        Assert.Throws<ArgumentException>(() => GameConsole.Execute("drag " + Name(stones[0]) + " 0 -110"));
        Assert.Equal(at, stones[0].localPosition);
    }

    // Clears the ball's way box by box, sideways, with Reset when stuck; the score goes to the server.
    [Fact]
    public void TheBallFallsThroughEmptyCellsAndLandingInASlotEndsTheRound()
    {
        List<string> logs = new List<string>();
        // Log lines are collected to find the "Score saved." message; the handler is removed in
        // finally so it does not outlive the test.
        Application.LogCallback log = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += log;
        try
        {
            Play.LoggedIn(() =>
            {
                Begin(GAMEMODE.EASY);
                GameObject ball = GameConsole.Find("ball");
                int column = 0;
                // At most 200 moves, ending as soon as the done panel shows.
                for (int move = 0; move < 200 && !GameConsole.Find("BallPuzzle").transform.Find("donepanel").gameObject.activeSelf; move++)
                {
                    // Recorded each move; boxes only move sideways here, so on exit it is the
                    // column the ball fell through.
                    column = Cell(ball.transform).x;
                    // The nearest box below the ball in its column, or null when the way down is
                    // clear.
                    Transform below = Boxes().Where(t => Cell(t).x == column && Cell(t).y > Cell(ball.transform).y).OrderBy(t => Cell(t).y).FirstOrDefault();
                    int row = below == null ? 0 : Cell(below).y;
                    // No box below: just wait. Otherwise that box slides one cell into a free
                    // side, right first, and with both sides blocked the level is reset.
                    if (below == null) { }
                    else if (column < 4 && At(column + 1, row) == null) GameConsole.Execute("drag " + Name(below) + " 110 0");
                    else if (column > 0 && At(column - 1, row) == null) GameConsole.Execute("drag " + Name(below) + " -110 0");
                    else GameConsole.Execute("click reset");
                    // Two seconds give the ball time to drop and a new level time to appear.
                    Engine.Run(2);
                }
                Engine.Run(0.1f);
                // Slots are named from 1, so column c lands in slot c+1.
                int value = GameConsole.Find("slot" + (column + 1)).GetComponent<Points>().PointsValue;
                Assert.False(ball.activeSelf);
                // A slot worth more than zero wins.
                Assert.Equal(value > 0 ? "Great Job!" : "Oops!", Text("doneheader"));
                Assert.Equal(value.ToString(), Text("points"));
                Assert.Contains("Score saved.", string.Join("\n", logs));
            });
        }
        finally
        {
            Application.logMessageReceived -= log;
        }
    }

    // ---- rules ----

    // A box stops one cell short of the last free cell in its line: the ball, if it lies on the way,
    // is pushed into that last cell; a stone or a box ends the line.
    [Theory]
    [InlineData(440, 0, 3, 0, 4, 0, "DO...", ".BBBB")]
    [InlineData(-440, 0, 1, 0, 0, 0, "...OD", "BBBB.")]
    [InlineData(0, 330, 2, 1, 2, 0, ".....", ".....", "..O..", "..D..")]
    [InlineData(440, 0, 2, 0, 0, 5, "D..S.", ".....", ".....", ".....", ".....", "O....", "B....")]
    public void ADragPushesTheBallToTheLastFreeCellAndStopsAtAStone(int dx, int dy, int endCol, int endRow, int ballCol, int ballRow, params string[] rows)
    {
        Begin(GAMEMODE.EASY);
        Transform box = Layout(rows);
        // From the data: "DO..." dragged 440 right ends at column 3 with the ball pushed to 4; the
        // mirror case ends at 1 with the ball at 0; the upward 330 from row 3 ends at row 1 with
        // the ball at row 0; with no ball in the line, the box runs to column 2, the last cell
        // before the stone.
        GameConsole.Execute("drag " + Name(box) + " " + dx + " " + dy);
        Engine.Run(0.5f);
        Assert.Equal((endCol, endRow), Cell(box));
        // The box's own row and column must agree with its position.
        Assert.Equal((endCol, endRow), (box.GetComponent<Box>().clmNo, box.GetComponent<Box>().rowNo));
        Assert.Equal((ballCol, ballRow), (Ball().clmNo, Ball().rowNo));
    }

    [Fact]
    public void SlotValuesAreARandomPermutation()
    {
        Begin(GAMEMODE.EASY);
        Points[] slots = GameConsole.Find("grid").GetComponentsInChildren<Points>();
        HashSet<string> orders = new HashSet<string>();
        for (int i = 0; i < 30; i++)
        {
            // Reshuffles the five slot values.
            PointsManager.Instance.setRandomPointvalue();
            int[] v = slots.Select(p => p.PointsValue).ToArray();
            Assert.True(IsPermutation(v));
            // Each slot's label must show its new value.
            Assert.Equal(v.Select(x => x.ToString()), slots.Select(p => p.GetComponentInChildren<Text>().text));
            orders.Add(string.Join(",", v));
        }
        // Thirty shuffles must give more than five distinct orders, so a fixed or barely changing
        // order fails.
        Assert.True(orders.Count > 5);
    }

    // The ball's column emptied below it: it lands in the slot under it, here worth v.
    [Theory]
    [InlineData(0, "Oops!", "^You have lost the game.\nClick on Next to try again!$")]
    [InlineData(100, "Great Job!", "^You have won the game in  [12] seconds. Click on Next to Play again.$")]
    public void LandingOnZeroLosesAndAboveZeroWinsWithTheTime(int v, string header, string message)
    {
        Begin(GAMEMODE.EASY);
        Transform ball = GameConsole.Find("ball").transform;
        // Every slot is set to v, so whichever slot the ball reaches is worth v.
        foreach (Points p in GameConsole.Find("grid").GetComponentsInChildren<Points>()) p.PointsValue = v;
        // Hiding every box in the ball's column clears its way to the slots.
        foreach (Transform t in Boxes()) if (Cell(t).x == Cell(ball).x) t.gameObject.SetActive(false);
        // Two seconds for the fall; with Begin's half second the message's time reads 1 or 2
        // seconds, as the pattern allows.
        Engine.Run(2);
        Assert.Equal(header, Text("doneheader"));
        Assert.Matches(message, Text("donemessage"));
        Assert.Equal(v.ToString(), Text("points"));
        // The done state keeps boxtop and has no reset button.
        Assert.True(GameConsole.Find("boxtop") != null && GameConsole.Find("reset") == null);
    }
}
