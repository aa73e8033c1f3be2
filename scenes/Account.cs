// The account prefabs (REGISTERSCREEN, LOGINSCREEN, FbAgeGroupSelecter, PROFILE, LEADERBOARD), built
// as the Unity prefabs would hold them: each with what its script looks up or binds.
using UnityEngine;
using UnityEngine.UI;
using StandIn;

public static class AccountPrefabs
{
    static readonly int[,] AgeGroups = { { 16, 20 }, { 21, 25 }, { 26, 30 }, { 31, 40 }, { 41, 49 }, { 50, 100 } };
    static readonly Color Selected = new Color(1f, 0.8f, 0.2f);

    public static void Register()
    {
        Engine.RegisterPrefab("REGISTERSCREEN", RegisterScreenPrefab);
        Engine.RegisterPrefab("LOGINSCREEN", LoginScreen);
        Engine.RegisterPrefab("FbAgeGroupSelecter", FbAgeGroupSelecter);
        Engine.RegisterPrefab("PROFILE", Profile);
        Engine.RegisterPrefab("LEADERBOARD", Leaderboard);
    }

    static GameObject RegisterScreenPrefab()
    {
        GameObject root = Build.Canvas("REGISTERSCREEN");
        RegisterScreen reg = root.AddComponent<RegisterScreen>();
        Build.Label("registertitle", root, Translater.TransLate(120), 0, 560);
        reg.Set("usernamefield", Field("username", root, 79, 420)).Set("emailfield", Field("email", root, 129, 320))
            .Set("passwordfield", Field("password", root, 78, 220));
        GameObject list = Build.UI("agegroups", root, 0, 0, 600, 900);
        Build.Button("selectagegroup", root, Translater.TransLate(112), -160, 120, 300).On(list, "SetActive", "true");
        GameObject row = Build.UI("agegrouprow", root, 160, 120, 300, 60);
        Text main = Build.Label("agegroup", row, string.Empty, 0, 0, 300, 60).GetComponent<Text>();
        row.SetActive(false);
        Build.Button("register", root, Translater.TransLate(120), 0, -20, 300).On(reg, "OnRegisterButtonPressed");
        Build.Button("loginexisting", root, Translater.TransLate(110), 0, -140, 500).On(reg, "OnLoginWithExistingAccountPressed");
        Build.Button("fblogin", root, "Facebook", 0, -260, 500).On(reg, "OnFBLoginPressed");
        Build.Button("continue", root, Translater.TransLate(111), 0, -380, 500).On(reg, "OnContinueWithoutLoginPressed");
        for (int i = 0; i < AgeGroups.GetLength(0); i++)
        {
            GameObject item = AgeItem(Name(i), list, i, typeof(AgeGroupItem));
            AgeGroupItem a = item.GetComponent<AgeGroupItem>();
            a.minAge = AgeGroups[i, 0];
            a.maxAge = AgeGroups[i, 1];
            a.txt = item.GetComponentInChildren<Text>();
            a.mainText = main;
            a.ageGroupScreen = list;
            a.registerscript = reg;
        }
        list.SetActive(false);
        return root;
    }

    static GameObject LoginScreen()
    {
        GameObject root = Build.Canvas("LOGINSCREEN");
        Loginscreen login = root.AddComponent<Loginscreen>();
        GameObject window = Build.UI("loginwindow", root, 0, 0, 720, 1280);
        GameObject reset = Build.UI("resetwindow", root, 0, 0, 720, 1280);
        Build.Label("logintitle", window, Translater.TransLate(39), 0, 560);
        GameObject email = Field("email", window, 129, 300), password = Field("password", window, 78, 200);
        Build.Button("login", window, Translater.TransLate(116), 0, 60, 300).On(login, "OnLoginButtonPressed");
        Build.Button("forgotpassword", window, Translater.TransLate(81), 0, -60, 400)
            .On(reset, "SetActive", "true").On(window, "SetActive", "false");
        Build.Button("closelogin", window, "X", 300, 560, 80, 80).On(login, "CloseLoginScreen");
        Build.Label("resettitle", reset, Translater.TransLate(43), 0, 560);
        GameObject resetEmail = Field("resetemail", reset, 128, 300);
        Build.Button("submit", reset, Translater.TransLate(131), 0, 160, 300).On(login, "OnResetPasswordSubmitPressed");
        Build.Button("backtologin", reset, Translater.TransLate(115), 0, 40, 300).On(login, "GetBackToLogin");
        reset.SetActive(false);
        login.Set("email", email.GetComponent<InputField>()).Set("password", password.GetComponent<InputField>())
            .Set("emailToResetpw", resetEmail.GetComponent<InputField>()).Set("loginWindow", window).Set("resetPwWindow", reset);
        return root;
    }

    static GameObject FbAgeGroupSelecter()
    {
        GameObject root = Build.Canvas("FbAgeGroupSelecter");
        FBAgeGroupSelecter sel = root.AddComponent<FBAgeGroupSelecter>();
        Build.Label("fbagegrouptitle", root, Translater.TransLate(112), 0, 500);
        sel.normalColor = Color.white;
        sel.selectionColor = Selected;
        for (int i = 0; i < AgeGroups.GetLength(0); i++)
        {
            GameObject item = AgeItem("fb" + Name(i), root, i, typeof(AgeGroupItem1));
            AgeGroupItem1 a = item.GetComponent<AgeGroupItem1>();
            a.minAge = AgeGroups[i, 0];
            a.maxAge = AgeGroups[i, 1];
            a.txt = item.GetComponentInChildren<Text>();
            a.fbageGroupselecter = sel;
            if (i == 1) { sel.lastSelected = item.GetComponent<Image>(); sel.lastSelected.color = Selected; }
        }
        Build.Button("closeagegroup", root, "X", 300, 560, 80, 80).On(sel, "OnCloseAgeSelecter");
        return root;
    }

    static GameObject Profile()
    {
        GameObject root = Build.Canvas("PROFILE");
        ProfileScreen ps = root.AddComponent<ProfileScreen>();
        Build.Label("profiletitle", root, Translater.TransLate(14), 0, 580);
        GameObject user = Build.Label("username", root, string.Empty, 0, 520);
        Build.Button("home", root, "Home", -300, 580, 100, 80).On(ps, "OnHomeButtonPressed");
        GameObject main = Build.UI("profiledata", root, 0, 0, 720, 1100);
        GameObject ageinfo = Build.Label("agegrouplabel", main, Translater.TransLate(139), -120, 470, 200);
        GameObject age = Build.Label("agegroup", main, string.Empty, 120, 470, 200);
        GameObject easy = Tab("easy", main, 61, -150, ps), hard = Tab("hard", main, 62, 150, ps);
        easy.GetComponent<Text>().color = Selected;
        ProfileGameData[] panels = new ProfileGameData[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject p = Build.UI("game" + (i + 1), main, 0, 280 - i * 220, 700, 200, typeof(ProfileGameData));
            ProfileGameData d = panels[i] = p.GetComponent<ProfileGameData>();
            d.gameHeading = T(Build.Label("heading", p, string.Empty, 0, 70));
            d.tAgegroupranklabel = T(Build.Label("agegroupranklabel", p, Translater.TransLate(64), 80, 25, 160));
            d.tOverallranklabel = T(Build.Label("overallranklabel", p, Translater.TransLate(65), 250, 25, 160));
            d.tPointslabel = T(Build.Label("pointslabel", p, Translater.TransLate(63), -250, -20, 160));
            d.points = T(Build.Label("points", p, string.Empty, -80, -20, 160));
            d.agegrouprank = T(Build.Label("agegrouprank", p, string.Empty, 80, -20, 160));
            d.overallrank = T(Build.Label("overallrank", p, string.Empty, 250, -20, 160));
            d.tAccuracyOrAvgTimeLabel = T(Build.Label("points2label", p, string.Empty, -250, -65, 160));
            d.points2 = T(Build.Label("points2", p, string.Empty, -80, -65, 160));
            d.points2agegrouprank = T(Build.Label("points2agegrouprank", p, string.Empty, 80, -65, 160));
            d.points2overallrank = T(Build.Label("points2overallrank", p, string.Empty, 250, -65, 160));
        }
        main.SetActive(false);
        ps.normaltabcolor = Color.white;
        ps.selectedtabColor = Selected;
        ps.Set("profile", new PROFILE()).Set("maincanvas", main).Set("usernametext", user).Set("agerouptext", age)
            .Set("ageinfotext", ageinfo).Set("prfGameData", panels).Set("easytabbtn", easy).Set("braniaktabbtn", hard);
        return root;
    }

    static GameObject Leaderboard()
    {
        GameObject root = Build.Canvas("LEADERBOARD");
        LEADERBOARD lb = root.AddComponent<LEADERBOARD>();
        GameObject select = Build.UI("gameselection", root, 0, 0, 720, 1280);
        Build.Label("leaderboardtitle", select, Translater.TransLate(16), 0, 560);
        Button fdrop = Build.Button("fruitdrop", select, Translater.TransLate(86), -160, 300, 300);
        Button mbox = Build.Button("memorybox", select, Translater.TransLate(84), 160, 300, 300);
        Button tpot = Build.Button("treasurepot", select, Translater.TransLate(85), -160, 150, 300);
        Button pball = Build.Button("puzzleball", select, "Puzzle Ball", 160, 150, 300);
        Button home = Build.Button("home", select, "Home", -300, 580, 100, 80);

        GameObject board = Build.UI("board", root, 0, 0, 720, 1280);
        GameObject name = Build.Label("gamename", board, string.Empty, 0, 580);
        Button easy = Build.Button("easytab", board, Translater.TransLate(61), -150, 500).On(lb, "OnGameModeChanged", "easy");
        Button hard = Build.Button("hardtab", board, Translater.TransLate(62), 150, 500).On(lb, "OnGameModeChanged", "hard");
        string[] tabs = { "left", "mid", "right" };
        Image[] tabImages = new Image[3];
        Text[] tabTexts = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            Button b = Build.Button(tabs[i], board, string.Empty, -230 + i * 230, 410, 220).On(lb, "OnLeaderBoard3TabClicked", tabs[i]);
            tabImages[i] = b.GetComponent<Image>();
            tabTexts[i] = b.GetComponentInChildren<Text>();
        }
        GameObject name1 = Build.Label("leaderboardname1", board, string.Empty, -150, 340);
        GameObject name2 = Build.Label("leaderboardname2", board, string.Empty, 150, 340);
        GameObject header = Build.Label("agegroupsheader", board, string.Empty, 0, 290);
        GameObject content = Build.UI("content", board, 0, 220, 680, 0);
        GameObject ranker = Build.UI("ranker", content, 0, 0, 680, 60, typeof(Image), typeof(LeaderBordUser));
        LeaderBordUser u = ranker.GetComponent<LeaderBordUser>();
        u.rank = T(Build.Label("rank", ranker, string.Empty, -280, 0, 100));
        u.username = T(Build.Label("name", ranker, string.Empty, -60, 0, 300));
        GameObject score = Build.UI("score", ranker, 220, 0, 220, 60, typeof(Text), typeof(Button), typeof(ButtonSound));
        u.data = T(score);
        u.ageGroupRankbutton = score.GetComponent<Button>().On(u, "OnAgeGroupClicked");
        u.highLightedColor = Selected;
        ranker.SetActive(false);
        Build.Button("bottomback", board, Translater.TransLate(115), 0, -580).On(lb, "OnBottomBackClicked");
        board.SetActive(false);

        lb.Set("gameNameText", T(name)).Set("userPref", ranker).Set("homebtn", home.gameObject).Set("fruitdrpbtn", fdrop.gameObject)
            .Set("mboxbtn", mbox.gameObject).Set("tpotbtn", tpot.gameObject).Set("pBoxbtn", pball.gameObject)
            .Set("gameselectionWindow", select).Set("leaderboardWindow", board).Set("headertabimages", tabImages)
            .Set("easytab", easy.GetComponent<Image>()).Set("hardtab", hard.GetComponent<Image>())
            .Set("tab1text", tabTexts[0]).Set("tab2text", tabTexts[1]).Set("tab3text", tabTexts[2])
            .Set("leaderboardName1Text", T(name1)).Set("leaderboardName2Text", T(name2)).Set("ageGroupsHeader", T(header))
            .Set("contentPannel", content.GetComponent<RectTransform>());
        return root;
    }

    // A labelled input field; the label is a translated text.
    static GameObject Field(string name, GameObject parent, int label, float y)
    {
        Build.Label(name + "label", parent, Translater.TransLate(label), -200, y, 250);
        return Build.UI(name, parent, 120, y, 380, 70, typeof(Image), typeof(InputField));
    }

    // A tappable age-group item (no Button: it takes the pointer down) with its text.
    static GameObject AgeItem(string name, GameObject parent, int i, System.Type script)
    {
        GameObject item = Build.UI(name, parent, 0, 330 - i * 110, 400, 90, typeof(Image), script);
        Build.Label("agetext", item, string.Empty, 0, 0, 400, 90);
        return item;
    }

    static GameObject Tab(string name, GameObject parent, int label, float x, ProfileScreen ps)
    {
        GameObject tab = Build.UI(name, parent, x, 400, 250, 60, typeof(Text), typeof(Button), typeof(ButtonSound));
        tab.GetComponent<Text>().text = Translater.TransLate(label);
        tab.GetComponent<Button>().On(ps, "OnTabChanged", tab);
        return tab;
    }

    static string Name(int i) { return AgeGroups[i, 0] >= 50 ? "50+" : AgeGroups[i, 0] + "-" + AgeGroups[i, 1]; }
    static Text T(GameObject g) { return g.GetComponent<Text>(); }
}
