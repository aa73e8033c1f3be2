// The Home scene and the prefabs that every scene shares (DIALOGS, Spinner123, HelpScreenHome,
// SETTINGSPAGE, buttonSound), built as the Unity scene and prefabs would hold them.
using UnityEngine;
using UnityEngine.UI;
using StandIn;

public static class HomeScene
{
    /// <summary>
    /// Home is the only scene registered here; the prefab names are the keys Resources.Load uses
    /// elsewhere, as SETTINGSPAGE.Open loads "SETTINGSPAGE" and SoundManager loads "buttonSound".
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Home", Home);
        Engine.RegisterPrefab("DIALOGS", Dialogs);
        Engine.RegisterPrefab("Spinner123", Spinner);
        Engine.RegisterPrefab("HelpScreenHome", HelpScreenHome);
        Engine.RegisterPrefab("SETTINGSPAGE", SettingsPage);
        Engine.RegisterPrefab("buttonSound", () => Build.Sound("buttonSound", 0.3f));
    }

    /// <summary>
    /// Both screens share one canvas and one HOME component; the level screen is built after the
    /// main one and starts hidden, so only the main screen shows on load.
    /// </summary>
    static void Home()
    {
        GameObject canvas = Build.Canvas("HOME");
        HOME home = canvas.AddComponent<HOME>();
        GameObject main = Build.UI("mainscreen", canvas, 0, 0, 720, 1280);
        Build.Label("title", main, Translater.TransLate(13), 0, 560);
        // The four game buttons pass their own key ("tpot", "fdrop", "pball", "mbox") to the same
        // HOME handler; tpot, fdrop and mbox are also handed to HOME at the end.
        Button tpot = Build.Button("tpot", main, Translater.TransLate(85), -160, 300).On(home, "OnGameButtonPressed", "tpot");
        Button fdrop = Build.Button("fdrop", main, Translater.TransLate(86), 160, 300).On(home, "OnGameButtonPressed", "fdrop");
        Button pball = Build.Button("pball", main, "Ball Puzzle", -160, 150).On(home, "OnGameButtonPressed", "pball");
        Button mbox = Build.Button("mbox", main, Translater.TransLate(84), 160, 150).On(home, "OnGameButtonPressed", "mbox");
        Build.Button("profile", main, Translater.TransLate(14), -240, -100, 200).On(home, "OnProfileClicked");
        Build.Button("leaderboard", main, Translater.TransLate(16), 0, -100, 200).On(home, "OnLeaderBoardButtonClicked");
        Build.Button("settings", main, Translater.TransLate(15), 240, -100, 200).On(home, "OnSettingButtonPressed");
        Build.Button("help", main, Translater.TransLate(17), -240, -250, 200).On(home, "OnHelpButtonPressed");
        Build.Button("about", main, Translater.TransLate(18), 0, -250, 200).On(home, "OpenUrl", "https://www.example.com/about");
        Build.Button("privacy", main, Translater.TransLate(73), 240, -250, 200).On(home, "OpenUrl", "https://www.example.com/privacy");

        GameObject level = Build.UI("levelscreen", canvas, 0, 0, 720, 1280);
        Build.Label("selectlevel", level, Translater.TransLate(21), 0, 400);
        Build.Button("easy", level, Translater.TransLate(22), 0, 150).On(home, "OnClickEasyButton");
        Build.Button("brainiac", level, Translater.TransLate(23), 0, 0).On(home, "OnClickBraniacButton");
        Build.Label("unlock", level, Translater.TransLate(24), 0, -80, 600);
        // Back undoes the switch in this order: it hides the level screen, shows the main screen,
        // and only then tells HOME.
        Build.Button("back", level, Translater.TransLate(115), 0, -300)
            .On(level, "SetActive", "false").On(main, "SetActive", "true").On(home, "OnHideLevelscreen");
        level.SetActive(false);

        // The main screen is handed to HOME twice, as mainscreen and as GameSelectscreen, so both
        // fields refer to one object.
        home.Set("tpotbutton", tpot.gameObject).Set("mboxbutton", mbox.gameObject).Set("fruitdropbtn", fdrop.gameObject)
            .Set("mainscreen", main).Set("levelscreen", level).Set("GameSelectscreen", main);
    }

    /// <summary>
    /// The root holds the Dialogs component and the canvas sits under it; SetParent with false
    /// keeps the canvas's local placement instead of its world position.
    /// </summary>
    static GameObject Dialogs()
    {
        GameObject root = new GameObject("DIALOGS");
        Dialogs dialogs = root.AddComponent<Dialogs>();
        GameObject canvas = Build.Canvas("dialogcanvas");
        canvas.transform.SetParent(root.transform, false);
        GameObject box = Build.UI("dialog", canvas, 0, 0, 600, 400, typeof(Image));
        // The message starts empty; the OK dialog gets this text object to fill in.
        GameObject message = Build.Label("message", box, string.Empty, 0, 60, 560, 200);
        Button ok = Build.Button("OK", box, "OK", 0, -120);
        dialogs.okdialog = new OKDialog().Set("canvas", canvas).Set("okbtn", ok.gameObject).Set("dialogobj", box).Set("messageholder", message);
        return root;
    }

    static GameObject Spinner()
    {
        GameObject root = Build.Canvas("Spinner123");
        GameObject wheel = Build.Label("spinner", root, Translater.TransLate(113));
        // The spinner label's transform is handed to Spinner123 as tmp.
        root.AddComponent<Spinner123>().tmp = wheel.transform;
        return root;
    }

    static GameObject HelpScreenHome()
    {
        GameObject root = Build.Canvas("HelpScreenHome");
        HelpScreenHome help = root.AddComponent<HelpScreenHome>();
        Build.Label("helptitle", root, Translater.TransLate(17), 0, 500);
        Build.Label("helptext", root, "Pick a game, then Easy or Brainiac. Brainiac is unlocked by a short video.", 0, 200, 600, 300);
        Build.Button("closehelp", root, "X", 300, 560, 80, 80).On(help, "Closehelp");
        return root;
    }

    static GameObject SettingsPage()
    {
        GameObject root = Build.Canvas("SETTINGSPAGE");
        SETTINGSPAGE page = root.AddComponent<SETTINGSPAGE>();
        // Every text here starts empty because SETTINGSPAGE fills them in Refresh, which runs from
        // OnEnable, so the page shows the stored settings when it appears.
        GameObject title = Build.Label("settingstitle", root, string.Empty, 0, 500);
        Button sound = Build.Button("sound", root, string.Empty, 0, 250, 400).On(page, "OnSoundButtonPressed");
        Button music = Build.Button("music", root, string.Empty, 0, 150, 400).On(page, "OnMusicButtonPressed");
        GameObject language = Build.Label("language", root, string.Empty, 0, 0);
        // The codes "en" and "es" are what Settings.Language stores; Refresh treats any value
        // other than "en" as Spanish.
        Button english = Build.Button("english", root, string.Empty, -150, -100).On(page, "OnLanguageSelected", "en");
        Button spanish = Build.Button("spanish", root, string.Empty, 150, -100).On(page, "OnLanguageSelected", "es");
        Build.Button("closesettings", root, "X", 300, 560, 80, 80).On(page, "OnCloseButtonPressed");
        // For each button the page gets its first child rather than the button, since Refresh
        // writes into that child's text.
        page.Set("titletext", title).Set("soundtext", Child(sound)).Set("musictext", Child(music)).Set("languagetext", language)
            .Set("englishtext", Child(english)).Set("spanishtext", Child(spanish));
        return root;
    }

    /// <summary>
    /// Relies on the button's label being its child at index 0; a button with no child would make
    /// GetChild fail.
    /// </summary>
    static GameObject Child(Button b) { return b.transform.GetChild(0).gameObject; }
}
