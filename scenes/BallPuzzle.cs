// The BallPuzzle scene (Easy and Brainiac), built as the Unity scene would hold it: the board of
// BoxCanvas.BoxManager with its box template, ball and five point slots, the timer, the reset
// button, the done panel, the help screens of HelpManager, the tap screen, music and Home.
// The canvas keeps scale 1, so the boxes' pixel positions and world units (Translate, 2D physics) agree.
using UnityEngine;
using UnityEngine.UI;
using BoxCanvas;
using StandIn;

public static class BallPuzzleScene
{
    public static void Register()
    {
        Engine.RegisterScene("BallPuzzle", Scene);
    }

    static Sprite S(string name) { return Resources.Load<Sprite>(name); }

    static void Scene()
    {
        GameObject canvas = Build.Canvas("BallPuzzle");
        BallPuzzleGameController game = canvas.AddComponent<BallPuzzleGameController>();
        PointsManager points = canvas.AddComponent<PointsManager>();
        HelpManager help = canvas.AddComponent<HelpManager>();
        Build.Button("home", canvas, "Home", -300, 580, 100, 80).gameObject.AddComponent<GoToHome>();

        GameObject clock = Build.UI("clock", canvas, -170, 580, 80, 80, typeof(Image));
        GameObject needle = Build.UI("needle", clock, 0, 15, 4, 30, typeof(Image));
        GameObject timer = Build.Label("timer", canvas, string.Empty, 20, 580, 260);
        PuzzleTimer pTimer = timer.AddComponent<PuzzleTimer>().Set("timerText", timer.GetComponent<Text>()).Set("clockNiddle", needle.transform);

        // The board: BoxManager.Awake places it; "grid" is the top-left corner of the 7x5 cells of
        // 110 px, where boxes (in "boxes"), the ball and the slots under the columns take their places.
        GameObject board = Build.UI("board", canvas, 0, 0, 550, 880);
        BoxCanvas.BoxManager manager = board.AddComponent<BoxCanvas.BoxManager>();
        GameObject grid = Build.Obj("grid", board, -275, 385);
        GameObject boxes = Build.Obj("boxes", grid);
        GameObject box = Build.UI("box", grid, Box.X_MIN, Box.Y_MAX, Box.BOX_WH, Box.BOX_WH, typeof(Image), typeof(BoxCollider2D), typeof(Box));
        box.GetComponent<BoxCollider2D>().size = new Vector2(Box.BOX_WH, Box.BOX_WH);
        box.SetActive(false);
        GameObject ball = Build.UI("ball", grid, Box.X_MIN, Box.Y_MAX, 90, 90, typeof(Image), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Ball));
        ball.tag = "Ball";
        ball.GetComponent<Image>().sprite = S("ball");
        ball.GetComponent<Rigidbody2D>().gravityScale = 100;
        ball.GetComponent<BoxCollider2D>().size = new Vector2(90, 90);
        ball.SetActive(false);
        Points[] slots = new Points[5];
        for (int j = 0; j < 5; j++)
        {
            GameObject slot = Build.UI("slot" + (j + 1), grid, Box.X_MIN + j * Box.BOX_WH, Box.Y_MIN - Box.BOX_WH, Box.BOX_WH, Box.BOX_WH, typeof(Image), typeof(BoxCollider2D));
            slot.GetComponent<BoxCollider2D>().size = new Vector2(Box.BOX_WH, Box.BOX_WH);
            GameObject value = Build.Label("value", slot, string.Empty, 0, 0, 100);
            GameObject cracker = Build.UI("cracker", slot, 0, 60, 110, 110, typeof(Image));
            cracker.GetComponent<Image>().sprite = S("cracker");
            cracker.SetActive(false);
            slots[j] = slot.AddComponent<Points>().Set("pointText", value.GetComponent<Text>()).Set("craker", cracker);
        }
        GameObject boxTop = Build.UI("boxtop", board, 0, 0, 550, 770, typeof(Image));
        boxTop.GetComponent<Image>().sprite = S("boxtop");
        manager.Set("boxContainer", boxes.transform).Set("boxGO", box).Set("ballGO", ball)
            .Set("boxSprites", new[] { S("boxblue"), S("boxgreen"), S("boxred"), S("boxyellow") }).Set("stoneSprite", S("stone"));

        GameObject reset = Build.Button("reset", canvas, "Reset", 260, 580, 160).On(manager, "ResetGame").gameObject;
        reset.SetActive(false);
        GameObject scorePanel = Build.UI("score", canvas, 260, 580, 160, 80);
        Build.Label("pointslabel", scorePanel, Translater.TransLate(28), 0, 20, 160);
        GameObject pointsTxt = Build.Label("points", scorePanel, string.Empty, 0, -20, 160);
        scorePanel.SetActive(false);

        GameObject done = Build.UI("donepanel", canvas, 0, 0, 600, 500, typeof(Image));
        GameObject header = Build.Label("doneheader", done, string.Empty, 0, 160, 560);
        GameObject message = Build.Label("donemessage", done, string.Empty, 0, 20, 560, 160);
        Build.Button("next", done, Translater.TransLate(8), 0, -170)
            .On(game, "OnClickNextOrRetry").On(done, "SetActive", "false").On(manager, "ResetGame");
        done.SetActive(false);
        points.Set("pointsTxt", pointsTxt.GetComponent<Text>()).Set("timerTxt", timer.GetComponent<Text>()).Set("pTimer", pTimer)
            .Set("boxTop", boxTop).Set("resetButton", reset).Set("allPoints", slots)
            .Set("gameOverHeaderTxt", header.GetComponent<Text>()).Set("gameOverMessageTxt", message.GetComponent<Text>()).Set("gameDonePannel", done);

        Button tap = Build.Button("tapscreen", canvas, Translater.TransLate(46), 0, 0, 720, 1280);
        tap.On(manager, "TappedOnToPlay").On(game, "TappedOnScreenToStartGame").On(tap.gameObject, "SetActive", "false");

        GameObject easy = HelpScreen(canvas, "HelpScreenEasy", "Slide the boxes along their row or column to open a path: the ball drops through empty cells into a slot below. " +
            "Land on a slot above 0 within 60 seconds to win; 0 loses.");
        GameObject brain = HelpScreen(canvas, "HelpScreenBrain", "As in Easy, with fewer gaps, and the grey stone boxes cannot be moved. Land the ball on a slot above 0 within 60 seconds.");
        help.Set("HelpScreenEasy", easy).Set("HelpScreenBrain", brain);

        GameObject music = Build.Sound("bgmusic", 60);
        music.GetComponent<AudioSource>().loop = true;
        music.transform.SetParent(canvas.transform, false);
        music.SetActive(false);
        game.bgmusic = music;
        game.tapScreen = tap.gameObject;
    }

    static GameObject HelpScreen(GameObject canvas, string name, string text)
    {
        GameObject screen = Build.UI(name, canvas, 0, 0, 720, 1280, typeof(Image));
        Build.Label("helptitle", screen, Translater.TransLate(17), 0, 500);
        Build.Label("helptext", screen, text, 0, 150, 600, 400);
        Build.Button("closehelp", screen, "X", 300, 560, 80, 80).On(screen, "SetActive", "false");
        screen.SetActive(false);
        return screen;
    }
}
