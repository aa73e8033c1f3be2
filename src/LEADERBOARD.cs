/*
 * Runs the leaderboard screen. The player picks a game in a selection window, and the screen
 * downloads that game's points ranking and switches to a leaderboard window with three tabs
 * ("left" percent or time, "mid" points, "right" age groups) and an easy/hard toggle. Each fetch
 * coroutine parses JSON into the parallel lists users and userscores. It then updates the headers
 * through OnLeaderBoard3TabChanged and calls CreateRankersList, which rebuilds one row per entry.
 * selectedGame, gameHardness, rankType and selectedTab are shared by every request and row.
 * rankType must be set before rows are built, because each row copies it. An age-group row calls
 * GetAgeGroupRankers back to drill into that group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Linq;

public class LEADERBOARD : MyUtils {

    /// <summary>
    /// Row instances now on screen. They are destroyed and replaced on every rebuild and when going
    /// back.
    /// </summary>
    private List<GameObject> rankersList;
    [SerializeField]
    private Text gameNameText;
    [SerializeField]
    private GameObject userPref;
    [SerializeField]
    private GameObject homebtn;
    [SerializeField]
    private GameObject fruitdrpbtn;
    [SerializeField]
    private GameObject mboxbtn;
    [SerializeField]
    private GameObject tpotbtn;
    [SerializeField]
    private GameObject pBoxbtn;

    [SerializeField]
    private GameObject gameselectionWindow;
    [SerializeField]
    private GameObject leaderboardWindow;
    [SerializeField]
    private Image[] headertabimages;
    [SerializeField]
    private Image easytab;
    [SerializeField]
    private Image hardtab;
    [SerializeField]
    private Text tab1text;
    [SerializeField]
    private Text tab2text;
    [SerializeField]
    private Text tab3text;
    [SerializeField]
    private Text leaderboardName1Text;
    [SerializeField]
    private Text leaderboardName2Text;
    [SerializeField]
    private Text ageGroupsHeader;
    [SerializeField]
    private RectTransform contentPannel;

    /// <summary>
    /// Tab ("left", "mid", "right") whose headers are shown. Empty means none, so the next tab
    /// request counts as a change. Only OnLeaderBoard3TabChanged sets it, and the fetch coroutines
    /// call that only after rows arrive.
    /// </summary>
    private string selectedTab = string.Empty;
    /// <summary>
    /// True while an age-group drill-down is shown. It lets a click on the already selected "right"
    /// tab reload the age-group summary.
    /// </summary>
    private bool isAgeGroupItemClicked;
    /// <summary>
    /// Copied into every row to pick how its score text is formatted.
    /// </summary>
    private LEADERBOARDRANKTYPE rankType;

    /// <summary>
    /// Parallel to userscores: index i in both lists describes the row ranked i+1. Every fetch
    /// replaces both lists.
    /// </summary>
    private List<string> users;
    private List<string> userscores;
    /// <summary>
    /// Its int value minus one indexes the four-name array in InitObjects, so it must lie in 1..4
    /// in that order.
    /// </summary>
    [SerializeField]
    private GAMECATEGORY selectedGame;
    [SerializeField]
    private GAMEMODE gameHardness;

    /// <summary>
    /// Spawns the "LEADERBOARD" prefab from Resources. Awake on the new instance then wires the
    /// buttons.
    /// </summary>
    public static void Open()
    {
        Instantiate(Resources.Load<GameObject>("LEADERBOARD"));
    }

	/// <summary>
	/// Wires home and the four game buttons, and starts in easy mode.
	/// </summary>
	private void Awake ()
    {
        rankersList = new List<GameObject>();

        GetBtn(homebtn).onClick.AddListener(() => { CloseLeaderBoardScreen(); });
        GetBtn(fruitdrpbtn).onClick.AddListener(()=> { OnFruitDropClicked(); });
        GetBtn(mboxbtn).onClick.AddListener(() => { OnMboxClicked(); });
        GetBtn(tpotbtn).onClick.AddListener(() => { OnTpotClicked(); });
        GetBtn(pBoxbtn).onClick.AddListener(() => { OnPBoxClicked(); });
        gameHardness = GAMEMODE.EASY;
    }

    /// <summary>
    /// Only the exact string "easy" selects easy; any other value, null included, selects hard.
    /// Data is reloaded only when the mode actually changes.
    /// </summary>
    public void OnGameModeChanged(string gmode)
    {
        GAMEMODE mode = gmode == "easy" ? GAMEMODE.EASY : GAMEMODE.HARD;
        if (gameHardness != mode)
        {
            gameHardness = mode;
            InitObjects(mode);
        }
    }

    /// <summary>
    /// Resets the headers for the given mode and clears selectedTab, so the following "mid" request
    /// can't be ignored as a repeat. That request starts a fresh points download. For example,
    /// switching to hard while on the "left" tab lands the view back on points.
    /// </summary>
    public void InitObjects(GAMEMODE mode)
    {
        string[] gameNames = new string[] { "Memory Box", "Fruit Drop", "Treasure Pot", "Puzzle Ball" };
        gameNameText.text = gameNames[((int)selectedGame) - 1];
        easytab.enabled = (mode == GAMEMODE.EASY);
        hardtab.enabled = !easytab.enabled;
        // The middle header image marks the points tab as active.
        headertabimages[1].enabled = true;
        headertabimages[0].enabled = false;
        headertabimages[2].enabled = false;
        // The first tab label splits like rankType: FRUITDROP gets one text, the other games
        // another.
        tab1text.text = Translater.TransLate(selectedGame == GAMECATEGORY.FRUITDROP ? 29 : 66);
        tab2text.text = Translater.TransLate(135);
        tab3text.text = Translater.TransLate(87);
        selectedTab = string.Empty;
        OnLeaderBoard3TabClicked("mid");
    }

    /// <summary>
    /// Used after the first download, whose data is already loaded. It forces the easy highlight
    /// and refreshes the headers for "mid" without starting another request.
    /// </summary>
    public void InitObjects()
    {
        string[] gameNames = new string[] { "Memory Box", "Fruit Drop", "Treasure Pot", "Puzzle Ball" };
        gameNameText.text = gameNames[((int)selectedGame) - 1];
        easytab.enabled = true;
        hardtab.enabled =false;
        headertabimages[1].enabled = true;
        headertabimages[0].enabled = false;
        headertabimages[2].enabled = false;
        tab1text.text = Translater.TransLate(selectedGame == GAMECATEGORY.FRUITDROP ? 29 : 66);
        tab2text.text = Translater.TransLate(135);
        tab3text.text = Translater.TransLate(87);
        OnLeaderBoard3TabChanged("mid");
    }

    /// <summary>
    /// Only starts a download. The headers and selectedTab change later inside the coroutine, and
    /// only if rows came back, so a failed or empty request leaves the previous view. A repeat of
    /// the selected tab is ignored, except "right" during a drill-down, which reloads the group
    /// summary.
    /// </summary>
    public void OnLeaderBoard3TabClicked(string tabname)
    {if (selectedTab != tabname)
        {
            if(tabname == "left")
            {               
                isAgeGroupItemClicked = false;
                // FRUITDROP ranks by accuracy; the other games rank by average time.
                rankType = selectedGame == GAMECATEGORY.FRUITDROP ? LEADERBOARDRANKTYPE.ACCURACY : LEADERBOARDRANKTYPE.AVGTIME;
                StartCoroutine(GetPercentLeaderBoard());
            }
            else if (tabname == "mid")
            {
                isAgeGroupItemClicked = false;
                rankType = LEADERBOARDRANKTYPE.POINTS;
                StartCoroutine(GetPointsleaderBoard());
            }
            else if(tabname == "right")
            {               
                isAgeGroupItemClicked = false;
                rankType = LEADERBOARDRANKTYPE.AGEGROUP;
                StartCoroutine(GetBestAgeGroupRankers());
            }
        }
        else if(isAgeGroupItemClicked && tabname == "right")
        {
            rankType = LEADERBOARDRANKTYPE.AGEGROUP;
            StartCoroutine(GetBestAgeGroupRankers());
        }
    }

    /// <summary>
    /// Destroys the rows and returns to the game selection window. The null test skips rows Unity
    /// has already destroyed.
    /// </summary>
    public void OnBottomBackClicked()
    {
        if (rankersList.Count > 0)
        {
            for (int i = 0; i < rankersList.Count; i++)
            {
                if (rankersList[i] != null)
                {
                    Destroy(rankersList[i]);
                }
            }
            rankersList.Clear();
        }
        leaderboardWindow.SetActive(false);
        gameselectionWindow.SetActive(true);
    }

    /// <summary>
    /// Updates only selectedTab, rankType and the header texts; it makes no request. On a repeated
    /// tab during a drill-down it clears the flag. Only "right" also restores the age-group
    /// headers.
    /// </summary>
    public void OnLeaderBoard3TabChanged(string tabname)
    {
        if(selectedTab != tabname )
        {
            selectedTab = tabname;
            if (tabname == "left")
            {
                rankType = selectedGame == GAMECATEGORY.FRUITDROP ? LEADERBOARDRANKTYPE.ACCURACY: LEADERBOARDRANKTYPE.AVGTIME;
                leaderboardName1Text.text = (selectedGame == GAMECATEGORY.FRUITDROP) ? Translater.TransLate(88) :Translater.TransLate(136);
                leaderboardName2Text.text = string.Empty;
                ageGroupsHeader.text = string.Empty;
                isAgeGroupItemClicked = false;
            }
            else if (tabname == "mid")
            {
                rankType = LEADERBOARDRANKTYPE.POINTS;
                leaderboardName1Text.text = Translater.TransLate(89);
                leaderboardName2Text.text = string.Empty;
                ageGroupsHeader.text = string.Empty;
                isAgeGroupItemClicked = false;
            }
            else if (tabname == "right")
            {
                isAgeGroupItemClicked = false;
                rankType = LEADERBOARDRANKTYPE.AGEGROUP;
                leaderboardName1Text.text = string.Empty;
                // The age-group view uses the second name column and the age header and blanks the
                // first column.
                leaderboardName2Text.text = Translater.TransLate(92);
                ageGroupsHeader.text = Translater.TransLate(91);
            }
        }
        else if(isAgeGroupItemClicked)
        {
            isAgeGroupItemClicked = false;
            if (tabname == "right")
            {
                selectedTab = tabname;
                rankType = LEADERBOARDRANKTYPE.AGEGROUP;
                leaderboardName1Text.text = string.Empty;
                leaderboardName2Text.text = Translater.TransLate(92);
                ageGroupsHeader.text = Translater.TransLate(91);
            }
        }       
    }

    /// <summary>
    /// Destroys the old rows, resizes the scroll content to fit every entry and stacks clones of
    /// userPref downward. users and userscores must both be filled and of equal length. The fetch
    /// coroutines call it only when users is non-empty.
    /// </summary>
    public void CreateRankersList()
    {
        if(rankersList == null)
        {
            rankersList = new List<GameObject>();
        }

        if (rankersList.Count > 0)
        {
            for (int i = 0; i < rankersList.Count; i++)
            {
                if (rankersList[i] != null)
                {
                    Destroy(rankersList[i]);
                }
            }
            rankersList = new List<GameObject>();
        }

        int count = users.Count;
        float spacing = 10f;
        Vector2 newContentSize = contentPannel.sizeDelta;
        Vector2 userSize = GetRect(userPref).sizeDelta;
        Vector2 userPos = GetRect(userPref).anchoredPosition;
        // Height is count rows plus count-1 gaps. For example, 3 rows of height 100 with spacing
        // 10 give 3*100 + 2*10 = 320.
        newContentSize.y = (count * userSize.y) + ((count - 1) * spacing);
        contentPannel.sizeDelta = newContentSize;
        // Scrolls the content back to the top for the new list.
        contentPannel.anchoredPosition = Vector2.zero;

        for (int i =0 ; i < count; i++)
        {
            // The template is cloned and each clone is set active below, so the template itself
            // can stay inactive.
            GameObject newUser = Instantiate(userPref);
            rankersList.Add(newUser);
            newUser.name = "rankerNumber_" + i;
            newUser.transform.SetParent(contentPannel);
            newUser.transform.localPosition = Vector3.zero;
            newUser.transform.localScale = Vector3.one;
            newUser.transform.localEulerAngles = Vector3.zero;
            GetRect(newUser).sizeDelta = userSize;
            // Row i sits at -(i*height + i*spacing). With height 100 and spacing 10, row 0 is at 0
            // and row 2 is at -220.
            Vector2 pos = new Vector2(userPos.x, -((i * userSize.y) + (i * spacing)));
            GetRect(newUser).anchoredPosition = pos;
            newUser.SetActive(true);
            RANKERDATA user = new RANKERDATA();
            // Rank is list position plus one, so the order of the lists is the displayed ranking.
            user.rank = i + 1;
            user.username = users[i];
            user.scoredata = userscores[i];
            user.ranktype = rankType;
            // Passes this screen's GameObject so the row can call GetAgeGroupRankers when clicked.
            LeaderBordUser.T(newUser).Init((user), this.gameObject);
        }
    }

    #region WebService Methods

    /// <summary>
    /// First load after a game is picked. It parses like GetPointsleaderBoard, but on success it
    /// also swaps windows and calls InitObjects() before building rows. With no entries the
    /// selection window stays up.
    /// </summary>
    private IEnumerator GetPointsleaderBoardInit()
    {

        if (MyUtils.ConnectionOK)
        {
            ShowSpinnerLoader(true);
            WWW w = WebServices.GetPointLeaderBoard(gameHardness,selectedGame);
            yield return w;
            ShowSpinnerLoader(false);
            Debug.Log(w.text);
            // On a transport error it shows a dialog and stops, leaving the previous lists
            // untouched.
            if (!string.IsNullOrEmpty(w.error))
            {
                Dialogs.ShowOKDialog(Translater.TransLate(118));
                yield break;
            }
            // Expects {"Brain": {"leaderboard": [{"username", "points"}, ...]}}. "Brain" is
            // re-read as a Hashtable only to test for "leaderboard"; the entries themselves are
            // read from jdt.
            Hashtable ht = JsonMapper.ToObject<Hashtable>(w.text);
            users = new List<string>();
            userscores = new List<string>();
            if (ht.ContainsKey("Brain"))
            {
                JsonData jdt = (JsonData)ht["Brain"];
                ht.Clear();
                ht = JsonMapper.ToObject<Hashtable>(jdt.ToJson());
                if (ht.ContainsKey("leaderboard"))
                {

                    for(int i = 0;i<jdt["leaderboard"].Count;i++)
                    {
                        string json = jdt["leaderboard"][i].ToJson();
                        JsonData jsn = JsonMapper.ToObject(json);
                        string uname =jsn["username"].ToString();
                        string data = jsn["points"].ToString();
                        userscores.Add(data);
                        users.Add(uname);
                    }
                }

                if (users.Count > 0)
                {
                    leaderboardWindow.SetActive(true);
                    gameselectionWindow.SetActive(false);
                    InitObjects();                    
                    CreateRankersList();
                }
            }
        }
        else
        {
            Dialogs.ShowOKDialog(Translater.TransLate(119));

        }
    }
    /// <summary>
    /// Unlike the other fetches, it makes no ConnectionOK check before the request. The request
    /// parameter and the field read both depend on whether the game is FRUITDROP.
    /// </summary>
    private IEnumerator GetPercentLeaderBoard()
    {
        string accuracyparam = selectedGame == GAMECATEGORY.FRUITDROP ? "Accuracy" : "Percentage";
        WWW w = WebServices.GetPercentLeaderBoard(gameHardness,selectedGame, accuracyparam);
        ShowSpinnerLoader(true);
        yield return w;
        ShowSpinnerLoader(false);
        if (!string.IsNullOrEmpty(w.error))
        {
            Dialogs.ShowOKDialog(Translater.TransLate(118));
            yield break;
        }
        Hashtable ht = JsonMapper.ToObject<Hashtable>(w.text);
        users = new List<string>();
        userscores = new List<string>();
        if (ht.ContainsKey("Brain"))
        {
            JsonData jdt = (JsonData)ht["Brain"];
            ht.Clear();
            ht = JsonMapper.ToObject<Hashtable>(jdt.ToJson());
            if(ht.ContainsKey("leaderboard"))
            {
                for (int i = 0; i < jdt["leaderboard"].Count; i++)
                {
                    string json = jdt["leaderboard"][i].ToJson();
                    JsonData jsn = JsonMapper.ToObject(json);
                    string uname = jsn["username"].ToString();
                    // The field names differ in case: "Accuracy" for FRUITDROP and lowercase
                    // "percentage" for the other games.
                    string data = selectedGame == GAMECATEGORY.FRUITDROP ? jsn["Accuracy"].ToString() : jsn["percentage"].ToString();
                    userscores.Add(data);
                    users.Add(uname);
                }
            }
        }

        // Empty results leave the screen as it was, tab headers included.
        if (users.Count > 0)
        {
            OnLeaderBoard3TabChanged("left");
            CreateRankersList();
        }
    }
    /// <summary>
    /// Same request and parsing as the first load, but it stays on the leaderboard window and only
    /// refreshes the "mid" headers and the rows.
    /// </summary>
    private IEnumerator GetPointsleaderBoard()
    {
        if(MyUtils.ConnectionOK)
        {
            ShowSpinnerLoader(true);
            WWW w = WebServices.GetPointLeaderBoard(gameHardness,selectedGame);
            yield return w;
            ShowSpinnerLoader(false);
            if (!string.IsNullOrEmpty(w.error))
            {
                Dialogs.ShowOKDialog(Translater.TransLate(118));
                yield break;
            }
            Hashtable ht = JsonMapper.ToObject<Hashtable>(w.text);
            users = new List<string>();
            userscores = new List<string>();
            if (ht.ContainsKey("Brain"))
            {
                JsonData jdt = (JsonData)ht["Brain"];
                ht.Clear();
                ht = JsonMapper.ToObject<Hashtable>(jdt.ToJson());
                if (ht.ContainsKey("leaderboard"))
                {

                    for (int i = 0; i < jdt["leaderboard"].Count; i++)
                    {
                        string json = jdt["leaderboard"][i].ToJson();
                        JsonData jsn = JsonMapper.ToObject(json);
                        string uname = jsn["username"].ToString();
                        string data = jsn["points"].ToString();
                        userscores.Add(data);
                        users.Add(uname);
                    }
                }

                if (users.Count > 0)
                {
                    OnLeaderBoard3TabChanged("mid");
                    CreateRankersList();
                }
            }
        }
        else
        {
            Dialogs.ShowOKDialog(Translater.TransLate(119));
        }
    }

    /// <summary>
    /// Reads an "AgeGroup" array of {"username", "point", "AgeKey"} and keeps the first entry per
    /// username. It sorts by points, highest first, then fills userscores with each user's
    /// age-group text instead of the points.
    /// </summary>
    private IEnumerator GetBestAgeGroupRankers()
    {
        if(MyUtils.ConnectionOK)
        {
            WWW w = WebServices.GetTopAgeLeaderBoard(gameHardness,selectedGame);
            Debug.Log(w.url);
            ShowSpinnerLoader(true);
            yield return w;
            Debug.Log(w.text);
            ShowSpinnerLoader(false);
            if (!string.IsNullOrEmpty(w.error))
            {
                Dialogs.ShowOKDialog(Translater.TransLate(118));
                yield break;
            }
            Hashtable ht = JsonMapper.ToObject<Hashtable>(w.text);
            users = new List<string>();
            userscores = new List<string>();
            Dictionary<string, AGEGROUPUSERS> byUser = new Dictionary<string, AGEGROUPUSERS>();
            if (ht.ContainsKey("Brain"))
            {
                JsonData jdt = (JsonData)ht["Brain"];
                ht.Clear();
                ht = JsonMapper.ToObject<Hashtable>(jdt.ToJson());
                if (ht.ContainsKey("AgeGroup"))
                {

                    for (int i = 0; i < jdt["AgeGroup"].Count; i++)
                    {
                        string json = jdt["AgeGroup"][i].ToJson();
                        JsonData jsn = JsonMapper.ToObject(json);
                        string uname = jsn["username"].ToString();
                        string pts = jsn["point"].ToString();
                        string ageKey = jsn["AgeKey"].ToString();
                        // Splits on space and hyphen, parses the lower bound as an int and keeps
                        // the second part as text. For example, "05-10" becomes "5-10". A
                        // non-numeric lower bound makes int.Parse throw.
                        string[] ageBounds = ageKey.Split(new char[] { ' ', '-' });
                        int minAge = int.Parse(ageBounds[0]);
                        string ageGroup = minAge.ToString() + "-" + ageBounds[1];
                        // Later entries for a username already seen are dropped.
                        if (!byUser.ContainsKey(uname))
                        {
                            byUser.Add(uname, new AGEGROUPUSERS(uname,ageGroup,pts));
                        }
                    }
                }
            }

            if (byUser.Count > 0)
            {
                // Keys are the struct values; each key differs because usernames are unique here.
                Dictionary<AGEGROUPUSERS, int> pointsByUser = new Dictionary<AGEGROUPUSERS, int>();
                foreach (KeyValuePair<string, AGEGROUPUSERS> entry in byUser)
                {
                    pointsByUser.Add(entry.Value, entry.Value.points);
                }

                // LINQ orderby is stable, so users with equal points keep the order in which the
                // dictionary enumerates them.
                var byPoints = from entry in pointsByUser orderby entry.Value descending select entry;
                users = new List<string>();
                userscores = new List<string>();

                foreach (KeyValuePair<AGEGROUPUSERS, int> entry in byPoints)
                {
                    users.Add(entry.Key.username);
                    // The row shows the group text, not the points. The points only decide the
                    // order.
                    userscores.Add(entry.Key.agegroup);
                }
            }

            if (users.Count > 0)
            {
                OnLeaderBoard3TabChanged("right");
                CreateRankersList();
            }
        }
        else
        {
            Dialogs.ShowOKDialog(Translater.TransLate(119));
        }
    }

    /// <summary>
    /// Called by a row click with that row's displayed text as the age group.
    /// </summary>
    public void GetAgeGroupRankers(string agegrup)
    {
        StartCoroutine(GetAgeGroupLeaderBoard(agegrup));
    }

    /// <summary>
    /// Lists the users of one age group with their ages. It sets rankType to AGE and raises
    /// isAgeGroupItemClicked so a later "right" click returns to the summary. selectedTab stays
    /// "right".
    /// </summary>
    private IEnumerator GetAgeGroupLeaderBoard(string agegroup)
    {
        if(MyUtils.ConnectionOK)
        {
            ShowSpinnerLoader(true);
            WWW w = WebServices.GetTopAgeGoupLeaderBoard(gameHardness,selectedGame, agegroup);
            yield return w;
            ShowSpinnerLoader(false);
            Debug.Log(w.text);
            if (!string.IsNullOrEmpty(w.error))
            {
                Dialogs.ShowOKDialog(Translater.TransLate(118));
                yield break;
            }
            Hashtable ht = JsonMapper.ToObject<Hashtable>(w.text);
            users = new List<string>();
            userscores = new List<string>();
            if (ht.ContainsKey("Brain"))
            {
                JsonData jdt = (JsonData)ht["Brain"];
                ht.Clear();
                ht = JsonMapper.ToObject<Hashtable>(jdt.ToJson());
                if (ht.ContainsKey("leaderboard"))
                {

                    for (int i = 0; i < jdt["leaderboard"].Count; i++)
                    {
                        string json = jdt["leaderboard"][i].ToJson();
                        JsonData jsn = JsonMapper.ToObject(json);
                        string uname = jsn["username"].ToString();
                        string data = jsn["age"].ToString();
                        users.Add(uname);
                        userscores.Add(data);
                    }
                }

                if (users.Count > 0)
                {
                    // Set only when rows exist, so an empty group leaves the summary and its
                    // headers in place.
                    rankType = LEADERBOARDRANKTYPE.AGE;
                    leaderboardName2Text.text = Translater.TransLate(90);
                    ageGroupsHeader.text = agegroup;
                    isAgeGroupItemClicked = true;
                    CreateRankersList();
                }
            }
        }
        else
        {
            Dialogs.ShowOKDialog(Translater.TransLate(119));
        }
    }
    #endregion

    #region GameButtonClicks
    public void SetSelectedGame(GAMECATEGORY gamename)
    {
        selectedGame = gamename;
    }
    /// <summary>
    /// Each game button resets to easy before fetching, so every game opens on easy points.
    /// </summary>
    private void OnFruitDropClicked()
    {
        gameHardness = GAMEMODE.EASY;
        SetSelectedGame(GAMECATEGORY.FRUITDROP);
        StartCoroutine(GetPointsleaderBoardInit());
    }
    private void OnMboxClicked()
    {
        gameHardness = GAMEMODE.EASY;
        SetSelectedGame(GAMECATEGORY.MEMORYBOX);
        StartCoroutine(GetPointsleaderBoardInit());
    }
    private void OnTpotClicked()
    {
        gameHardness = GAMEMODE.EASY;
        SetSelectedGame(GAMECATEGORY.TREASUREPOT);
        StartCoroutine(GetPointsleaderBoardInit());
    }
    private void OnPBoxClicked()
    {
        gameHardness = GAMEMODE.EASY;
        SetSelectedGame(GAMECATEGORY.BOXPUZZLE);
        StartCoroutine(GetPointsleaderBoardInit());
    }
    #endregion

    /// <summary>
    /// Destroys the whole screen; the rows go with it as children of the content panel.
    /// </summary>
    public void CloseLeaderBoardScreen()
    {
        Destroy(this.gameObject);
    }
}

/// <summary>
/// One user's age-group entry. Its points are parsed on construction, so non-integer text throws
/// FormatException.
/// </summary>
public struct AGEGROUPUSERS
{
    public string username;
    public string agegroup;
    public int points;
    public AGEGROUPUSERS(string unm,string age,string pts)
    {
        username = unm;
        agegroup = age;
        points = int.Parse(pts);
    }
}
