/*
 * Scene controller for the ball puzzle. Awake copies the mode chosen on the home screen and stores
 * its own GameObject so the static T accessor can find this component. Start then applies the
 * music setting, calls CreateLevel and shows a banner. The button handlers re-show the tap screen
 * and call CreateLevel again, passing whether it is a retry. Easy mode starts at level 1 and any
 * other mode at level 4, and a correct click is worth 5 or 10 points to match.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallPuzzleGameController : MyUtils
{
    private static GameObject holder;
    /// <summary>
    /// Looks the component up on the stored GameObject on every read, so it must not be read before
    /// some instance's Awake has set holder.
    /// </summary>
    public static BallPuzzleGameController T
    {
        get { return holder.GetComponent<BallPuzzleGameController>(); }
    }
    [HideInInspector]
    public List<System.Action> OnAllFruitsFallenCallbacks;
    [HideInInspector]
    public List<GameObject> baskets;
    [HideInInspector]
    public List<GameObject> basketsContainsFruits;
    [HideInInspector]
    public List<GameObject> fallenFruits;
    [HideInInspector]
    public List<GameObject> clickedBaskets;
    [HideInInspector]
    public int LevelNumber = 1;
    GameObject levelPref;
    public GameObject bgmusic;
    [HideInInspector]
    public GameObject helpScreen;
    [HideInInspector]
    public GameObject tapScreen;
    [HideInInspector]
    public GameObject backbtn;
    [HideInInspector]
    public GameObject homebtn;
    [HideInInspector]
    public GameObject gobtn;
    [HideInInspector]
    public GameObject gameFailPassHeadingtxt;
    [HideInInspector]
    public GameObject nextorretrybtntext;
    [HideInInspector]
    public GameObject nextorRetrybtn;
    [HideInInspector]
    public GameObject gameDoneDialog;
    [HideInInspector]
    public GameObject gameovermsgtext;
    [HideInInspector]
    public GameObject scorepointsobj;
    [HideInInspector]
    public GameObject accuracyobj;
    [HideInInspector]
    public GameObject scorePointsTxt;
    [HideInInspector]
    public GameObject accuracytxt;
    public float score;
    /// <summary>
    /// Static, so the mode captured by the latest Awake is seen by every reader.
    /// </summary>
    public static GAMEMODE gameMode;
    public float scoreIncrement = 5f;
    void Awake()
    {
        gameMode = HOME.selectedGameMode;
        holder = this.gameObject;
        if (gameMode == GAMEMODE.EASY) LevelNumber = 1;
        else LevelNumber = 4;
    }
    void Start()
    {
        bgmusic.SetActive(!Settings.isMusicMute);
        CreateLevel(false);
        ADM.ShowBanner();
    }
    void CreateLevel(bool isRetry)
    {
    }
    public void OnClickNextOrRetry()
    {
        ADM.HideBanner();
    }
    /// <summary>
    /// Both mode branches show the tap screen and build a fresh level rather than a retry.
    /// </summary>
    public void OnNextGameStartClicked()
    {
        if (HOME.selectedGameMode == GAMEMODE.EASY)
        {
            tapScreen.SetActive(true);
            CreateLevel(false);
        }
        else
        {
            tapScreen.SetActive(true);
            CreateLevel(false);
        }
    }
    public void OnRetryCurrentGameClicked()
    {
        tapScreen.SetActive(true);
        CreateLevel(true);
    }
    public void StartLevel()
    {
        
    }
    public int ScoreOnRightClick
    {
        get
        {
            return (gameMode == GAMEMODE.EASY ? 5 : 10);
        }
    }
    public void TappedOnScreenToStartGame()
    {
        ADM.HideBanner();
        
    }
    
}
