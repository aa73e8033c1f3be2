// The Treasure Pot scenes, Easy (TPotEasy) and Brainiac (TpotHard), and the Resources they load (the
// tpotbgs background prefabs and the coin sounds), built as the Unity scenes and prefabs would hold them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StandIn;

public static class TreasurePotScenes
{
    /// <summary>
    /// Both difficulty scenes come from one builder that is told which controller to use.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("TPotEasy", () => Scene(false));
        Engine.RegisterScene("TpotHard", () => Scene(true));
        // Registers backgrounds tpotbgs/0 to tpotbgs/22, each an Image whose sprite carries the
        // same index; for example, tpotbgs/7 gives a sprite named tpotbg7.
        for (int i = 0; i < 23; i++)
        {
            // The name is copied inside the loop because every lambda shares the one for-loop
            // counter; capturing i instead would name each prefab tpotbg23.
            string name = "tpotbg" + i;
            Engine.RegisterPrefab("tpotbgs/" + i, () =>
            {
                GameObject g = new GameObject(name, typeof(RectTransform), typeof(Image));
                g.GetComponent<Image>().sprite = new Sprite { name = name };
                return g;
            });
        }
        Engine.RegisterPrefab("rightRowCoins", () => Build.Sound("rightRowCoins", 1.5f));
        Engine.RegisterPrefab("wrongRowCoins", () => Build.Sound("wrongRowCoins", 1.5f));
        Engine.RegisterPrefab("tpotcoinFall", () => Build.Sound("tpotcoinFall", 0.3f));
    }

    // World units: the camera sees 5.625 x 10 around (0, 0); the grid's coins and the pots lie at z -10.
    static void Scene(bool hard)
    {
        Camera cam = Build.Obj("Main Camera", null, 0, 0, typeof(Camera)).GetComponent<Camera>();
        // The camera sits at z -20, in front of the coins and pots at z -10.
        cam.transform.position = new Vector3(0, 0, -20);
        // 720 / 1280 = 0.5625, the same ratio as the 5.625 x 10 world view and the 720 x 1280
        // canvas.
        cam.gameObject.AddComponent<AspectRatioScript>().targetAspect = 720f / 1280f;
        GameObject ctl = new GameObject("GameController");
        // The cast gives the conditional one type; the chosen controller is the target of the
        // retry and tap buttons and receives every reference set at the end.
        MyUtils c = hard ? (MyUtils)ctl.AddComponent<TPotControllerhARD>() : ctl.AddComponent<TPotControllerEasy>();

        GameObject canvas = Build.Canvas(hard ? "TpotHard" : "TPotEasy");
        GameObject bg = Build.UI("bgimage", canvas, 0, 0, 720, 1280, typeof(Image));
        GameObject heading = Build.Label("heading", canvas, string.Empty, 40, 560, 560);
        GameObject timer = Build.UI("timer", canvas, 0, 440, 400, 60, typeof(TimerClock));
        GameObject needle = Build.UI("needle", timer, 170, 0, 10, 50, typeof(Image));
        timer.GetComponent<TimerClock>().Set("timerNiddle", needle.transform).timetxt = Build.Label("timetext", timer, string.Empty);
        Build.Button("home", canvas, "Home", -300, 580, 100, 80).gameObject.AddComponent<GoToHome>();

        GameObject panel = Build.UI("gameover", canvas, 0, -480, 640, 260, typeof(Image));
        GameObject head = Build.Label("gameoverheading", panel, string.Empty, 0, 90);
        GameObject msg = Build.Label("gameovermsg", panel, string.Empty, 0, 20, 600, 80);
        Build.Button("retry", panel, Translater.TransLate(27), 0, -80).On(c, "OnRetryOrNextClicked");
        panel.SetActive(false);

        // The tap button covers the whole 720 x 1280 canvas and starts hidden; once shown, a tap
        // first hides it and then calls CreateGride.
        Button tap = Build.Button("tapscreen", canvas, Translater.TransLate(46), 0, 0, 720, 1280);
        tap.On(tap.gameObject, "SetActive", "false").On(c, "CreateGride");
        tap.gameObject.SetActive(false);

        GameObject grid = Build.Obj("coinsgrid", null);
        CoinsGrideCreater gc = grid.AddComponent<CoinsGrideCreater>();
        // The coin is an inactive template whose number lives in a child TextMesh; it goes to the
        // grid creator as cellPref.
        GameObject coin = Build.Obj("coin", grid, 0, 0, typeof(SpriteRenderer));
        Build.Obj("value", coin, 0, 0, typeof(TextMesh));
        coin.SetActive(false);

        GameObject pot = Build.Obj("pot", null, 0, 0, typeof(SpriteRenderer), typeof(BoxCollider), typeof(PotDragger));
        pot.transform.position = new Vector3(0, -2.4f, -10);
        pot.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        pot.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "tpot" };
        pot.SetActive(false);

        // A sum indicator keeps its pot and sum hidden until ShowPoints.
        GameObject sum = Build.Obj("sumpot", grid, 0, 0, typeof(SpriteRenderer), typeof(BoxCollider), typeof(SidePot));
        SpriteRenderer sr = sum.GetComponent<SpriteRenderer>();
        sr.sprite = new Sprite { name = "sumpot" };
        sr.enabled = false;
        SidePot side = sum.GetComponent<SidePot>();
        side.potsumtxt = Build.Obj("sumtext", sum, 0, 0, typeof(Text)).GetComponent<Text>();
        side.potsumtxt.enabled = false;
        side.potCollider = pot.GetComponent<BoxCollider>();
        sum.SetActive(false);
        // Both draggers, the sum indicator and the pot, share the camera and the grid creator.
        foreach (Dragger d in new Dragger[] { side, pot.GetComponent<PotDragger>() }) { d.cam = cam; d.coinCreater = gc; }

        gc.Set("cam", cam).Set("cellPref", coin).Set("draggerPot", pot).Set("gridDistance", 10f).Set("space", new Vector2(0.1f, 0.1f))
            .Set("leftPadding", 0.3f).Set("rightPadding", 1.5f).Set("rightPadding2", 0.3f).Set("topPadding", 2.8f).Set("bottomPadding", 3f);
        gc.sumIndicaterpref = sum;
        // There are five slots for pot x positions, and the coins and sums start as empty lists.
        gc.potxposition = new float[5];
        gc.coins = new List<GameObject>();
        gc.bottomSums = new List<GameObject>();
        gc.sideSums = new List<GameObject>();

        // The background music loops and is handed over inactive.
        GameObject music = Build.Sound("bgmusic", 60);
        music.GetComponent<AudioSource>().loop = true;
        music.SetActive(false);

        // The music key differs in case between the two controllers: bgsound for Brainiac, bgSound
        // for Easy.
        c.Set("timer", timer).Set("gameOverpannel", panel).Set("gameOvermsgtxt", msg).Set("gameOverHeadingtxt", head)
            .Set("tapscreen", tap.gameObject).Set("headingText", heading).Set("potobj", pot).Set("dragginPot", pot)
            .Set("grideCreater", grid).Set("bgimage", bg).Set("columSums", new List<int>()).Set(hard ? "bgsound" : "bgSound", music);
        // Easy also gets the grid under gridecreater, alongside grideCreater above.
        if (!hard) c.Set("gridecreater", grid);
    }
}
