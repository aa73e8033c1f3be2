// The FruitDrop scene and the prefabs it loads (FruitDropLevels/Level1..Level5, fruitFallSound), built
// as the Unity scene and prefabs would hold them. Buttons, texts and dialogs are laid out in screen
// pixels; the play area (six baskets, the falling fruits) is a world-space canvas in world units
// (about 100 pixels each): the scripts move the fruits in units per second and size the 2D colliders
// from the rects.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StandIn;

public static class FruitDropScene
{
    const float BasketY = -3f;
    static readonly string[] kinds = { "apple", "banana", "cherry", "grape", "orange", "pear" };
    // how many fruits hang above each of the six baskets (at most two: a basket takes two taps)
    static readonly string[] levels = { "111111", "121211", "222122", "212222", "222222" };

    public static void Register()
    {
        Engine.RegisterScene("FruitDrop", Scene);
        for (int i = 0; i < levels.Length; i++)
        {
            int n = i;
            Engine.RegisterPrefab("FruitDropLevels/Level" + (n + 1), () => Level(n));
        }
        Engine.RegisterPrefab("fruitFallSound", () => Build.Sound("fruitFallSound", 0.4f));
    }

    static float X(int basket) { return (basket - 2.5f) * 1.1f; }

    static GameObject Off(GameObject g) { g.SetActive(false); return g; }

    // A level: its fruits in rows above the baskets, each a tagged fruit with its rect and collider.
    static GameObject Level(int n)
    {
        GameObject root = Build.UI("Level" + (n + 1), null, 0, 0, 7.2f, 12.8f, typeof(Canvas));
        List<GameObject> fruits = new List<GameObject>();
        for (int b = 0; b < 6; b++)
            for (int k = 0; k < levels[n][b] - '0'; k++)
            {
                GameObject f = Build.UI("fruit", root, X(b), 3 + k, 0.5f, 0.5f, typeof(Image), typeof(BoxCollider2D), typeof(FallingFruit));
                f.tag = "fruit";
                f.GetComponent<Image>().sprite = Resources.Load<Sprite>(kinds[(b + 3 * k + n) % 6]);
                fruits.Add(f);
            }
        root.AddComponent<FruitDropLevel>().Set("fruits", fruits).Set("fruitsToFall", new List<GameObject>())
            .Set("fallenFruits", new List<GameObject>());
        return root;
    }

    static void Scene()
    {
        GameObject area = Build.UI("playarea", null, 0, 0, 7.2f, 12.8f, typeof(Canvas));
        GameObject canvas = Build.Canvas("FruitDrop");
        FruitDropGameController gc = canvas.AddComponent<FruitDropGameController>();

        gc.baskets = new List<GameObject>();
        gc.rightCheckBoxes = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            Button b = Build.Button("basket" + (i + 1), area, string.Empty, X(i), BasketY, 1, 1);
            b.enabled = false;
            b.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            Basket basket = b.gameObject.AddComponent<Basket>().Set("gmc", gc);
            basket.rightBoxes = Marks(b, "right");
            basket.wrongBoxes = Marks(b, "wrong");
            basket.fallenFruits = new List<GameObject>();
            basket.SelectedBoxes = new List<GameObject>();
            basket.normalBasketColor = Color.white;
            basket.basketTappedColor = new Color(1f, 0.8f, 0.4f);
            gc.rightCheckBoxes.AddRange(basket.rightBoxes);
            gc.baskets.Add(b.gameObject);
        }
        gc.basketPositionItem = Build.Obj("basketposition", area, 0, BasketY).transform;
        gc.basketsContainsFruits = new List<GameObject>();
        gc.fallenFruits = new List<GameObject>();
        gc.clickedBaskets = new List<GameObject>();

        gc.homebtn = Build.Button("home", canvas, "Home", -300, 580, 100, 80).gameObject;
        gc.homebtn.AddComponent<GoToHome>();
        gc.backbtn = Off(Build.Button("back", canvas, Translater.TransLate(115), 260, 580, 160, 80).gameObject);
        gc.replaybtn = Off(Build.Button("replay", canvas, Translater.TransLate(20), -150, -540).gameObject);
        gc.gobtn = Off(Build.Button("go", canvas, Translater.TransLate(34), 150, -540).gameObject);
        gc.checkAnswersText = Off(Build.Label("checkanswers", canvas, Translater.TransLate(82), 0, 300, 600));

        GameObject music = Build.Sound("bgmusic", 60f);
        music.GetComponent<AudioSource>().loop = true;
        music.transform.SetParent(canvas.transform, false);
        gc.bgmusic = Off(music);

        // the done dialog: heading, message, points and accuracy, Next Level or Retry
        GameObject dialog = Build.UI("donedialog", canvas, 0, 0, 600, 700, typeof(Image));
        gc.gameFailPassHeadingtxt = Build.Label("heading", dialog, string.Empty, 0, 280, 560);
        gc.gameovermsgtext = Build.Label("message", dialog, string.Empty, 0, 160, 560, 160);
        gc.scorepointsobj = Off(Build.Label("points", dialog, Translater.TransLate(28), -150, 20, 250));
        gc.scorePointsTxt = Build.Label("pointsvalue", gc.scorepointsobj, string.Empty, 0, -50, 250);
        gc.accuracyobj = Off(Build.Label("accuracy", dialog, Translater.TransLate(29), 150, 20, 250));
        gc.accuracytxt = Build.Label("accuracyvalue", gc.accuracyobj, string.Empty, 0, -50, 250);
        Button next = Build.Button("nextorretry", dialog, string.Empty, 0, -250).On(gc, "OnClickNextOrRetry");
        gc.nextorRetrybtn = next.gameObject;
        gc.nextorretrybtntext = next.transform.GetChild(0).gameObject;
        gc.gameDoneDialog = Off(dialog);

        Button tap = Build.Button("tapscreen", canvas, Translater.TransLate(46), 0, 0, 720, 1280);
        tap.On(gc, "TappedOnScreenToStartGame").On(tap.gameObject, "SetActive", "false");
        gc.tapScreen = tap.gameObject;

        // the help, shown on top when the game is opened from Home, unless "do not show again" is ticked
        GameObject help = Build.UI("help", canvas, 0, 0, 720, 1280);
        HelpScreen hs = help.AddComponent<HelpScreen>();
        GameObject panel = Off(Build.UI("helppanel", help, 0, 0, 640, 1000, typeof(Image)));
        Build.Label("helptitle", panel, Translater.TransLate(60), 0, 420);
        Build.Label("helptext", panel, "Watch the fruits fall into the baskets, press Go, then tap the baskets in the order the fruits fell. Back undoes the last tap.", 0, 200, 560, 300);
        Button dont = Build.Button("dontshow", panel, Translater.TransLate(70), 0, -300, 400).On(hs, "OnShowFruitDropHelpToggle");
        GameObject check = Build.Label("dontshowcheck", dont.gameObject, "✓", -230, 0, 40, 40);
        Build.Button("closehelp", panel, "X", 280, 460, 80, 80).On(help, "SetActive", "false");
        hs.Set("helscreen", panel).Set("showhelpCheckmark", check);
        gc.helpScreen = help;
    }

    // A basket's two right or two wrong marks, one for each tap it can take; hidden until checked.
    static List<GameObject> Marks(Button b, string kind)
    {
        List<GameObject> marks = new List<GameObject>();
        for (int k = 1; k <= 2; k++)
            marks.Add(Off(Build.UI(b.name + kind + k, b.gameObject, (k - 1.5f) * 0.5f, 0.7f, 0.3f, 0.3f, typeof(Image))));
        return marks;
    }
}
