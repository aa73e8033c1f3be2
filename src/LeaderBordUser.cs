/*
 * Fills one leaderboard row. It sets rank, name and score texts, formats the score by rank type,
 * and highlights and underlines it when the row's age-group button component is enabled.
 * LEADERBOARD.CreateRankersList fetches the row via T and calls Init(RANKERDATA, GameObject). A
 * click sends the displayed score text back to LEADERBOARD.GetAgeGroupRankers.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBordUser : MyUtils {

    public Text username;
    public Text rank;
    public Text data;
    public Button ageGroupRankbutton;
    public Color highLightedColor;
    public GameObject leaderboard;
    public string userName = string.Empty;
    public string userRank = string.Empty;
    public string userData = string.Empty;
    public RANKERDATA user;

    /// <summary>
    /// Takes plain values and an explicit highlight flag. It leaves leaderboard unset, so
    /// OnAgeGroupClicked does nothing for rows set up this way.
    /// </summary>
    public LeaderBordUser Init(int rankk,string uname,string strdata,bool enablebtn)
    {
        userRank = rankk.ToString();
        userName = uname;
        userData = strdata;
        rank.text = rankk.ToString() + ".";
        username.text = uname;
        data.text = strdata;
        Debug.Log(strdata);
        if (enablebtn)
        {
            data.color = highLightedColor;
            // The underline is a newline plus one underscore per character, so "10-15" gets five.
            string underline = "\n";
            for(int i = 0;i<strdata.Length;i++)
            {
                underline += "_";
            }
            data.text = strdata + underline;
        }
        return this;
    }

    public void Init(RANKERDATA ranker,GameObject leaderboardObject)
    {
        user = ranker;
        userRank = user.rank.ToString();
        userName = user.username;
        userData = user.scoredata;
        rank.text = userRank + ".";
        username.text = userName;
        if (ranker.ranktype == LEADERBOARDRANKTYPE.ACCURACY)
        {
            // Truncates rather than rounds: "87.456789" shows as "87.45 %".
            if(userData.Length > 5)
            {
                userData = userData.Substring(0, 5);
            }
            userData += " %";
        }
        else if (ranker.ranktype == LEADERBOARDRANKTYPE.AVGTIME)
        {
            // Parsed with the invariant culture so a "." decimal works in any locale, then rounded
            // to two places.
            userData = MyUtils.Round(float.Parse(user.scoredata, System.Globalization.CultureInfo.InvariantCulture), 2).ToString() + " " + Translater.TransLate(69);
        }
        else if (ranker.ranktype == LEADERBOARDRANKTYPE.AGEGROUP)
        {
            // An upper bound above 50 is shown as "50+", so "51-60" shows "50+". That text is also
            // what a click on the row sends.
            string[] ageBounds = userData.Split(new char[] { '-' });
            if (int.Parse(ageBounds[1]) > 50)
            {
                userData = "50+";
            }
        }
        data.text = userData;
        Debug.Log(ranker.ranktype);

        // Tests the button component's enabled state as set on the prefab.
        if (ageGroupRankbutton.enabled)
        {
            data.color = highLightedColor;
            string underline = "\n";
            for (int i = 0; i < userData.Length; i++)
            {
                underline += "_";
            }
            data.text = userData + underline;
        }       
        leaderboard = leaderboardObject;
    }

    /// <summary>
    /// Sends userData, the formatted text, not the raw score data.
    /// </summary>
    public void OnAgeGroupClicked()
    {
        if(leaderboard != null)
        {
            leaderboard.GetComponent<LEADERBOARD>().GetAgeGroupRankers(userData);
        }
    }

    /// <summary>
    /// Returns the row component on g, or null if it has none.
    /// </summary>
    public static LeaderBordUser T(GameObject g)
    {
        return g.GetComponent<LeaderBordUser>();
    }
}
