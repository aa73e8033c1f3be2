/*
 * Handles the home screen. Choosing a game stores its category in static fields, shows the level
 * screen and asks for help on the next game scene; choosing easy or hard then loads that game's
 * scene. The static selectedGameName, selectedGameMode and ShowHelp survive the scene change,
 * which is how game scenes such as fruit drop learn the player's choice. Profile and leaderboard
 * need a connection and a login; otherwise a dialog explains, offering registration when the
 * player is logged out.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using UnityEngine.Advertisements;





public class HOME : MyUtils {

	[SerializeField]
	private GameObject tpotbutton,mboxbutton,fruitdropbtn,mainscreen,levelscreen,GameSelectscreen;

	public static bool fromHome = true;

	[ContextMenu("DeleteAllKeys")]
	public void DeleteAllKeys(){
		
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
		
	}

	public static GAMECATEGORY selectedGameName;
	public static GAMEMODE selectedGameMode;

	public static bool ShowHelp;


	public static HOME GetHome{

		get{

			// Searches the loaded scene on every call and returns null when no HOME exists.
			return FindObjectOfType<HOME> ();


		}


	}

	void Awake(){
		
		
		
		
	}



	void OnEnable(){

		ADM.HideBanner ();



	}

	void Start () {

	}


	public void OpenUrl(string url){
		
		
		Application.OpenURL (url);
		
		
	}





	public void OnProfileClicked(){

		if (ConnectionOK) {

			if (STATICS.isLoggedIn) {

				ProfileScreen.Open ();

			} else {

				Dialogs.ShowOKDialog (Translater.TransLate (138), OpenRegisterScreen);

			}

		} else {

			Dialogs.ShowOKDialog (Translater.TransLate (119));

		}



	}


	public void OnLeaderBoardButtonClicked(){

		if (ConnectionOK) {

			if (STATICS.isLoggedIn) {

				LEADERBOARD.Open ();

			} else {

				Dialogs.ShowOKDialog (Translater.TransLate (138), OpenRegisterScreen);

			}

		} else {

			Dialogs.ShowOKDialog (Translater.TransLate (119));

		}



	}

	void OpenRegisterScreen(){ //if got register callback.. attaches above


		RegisterScreen.Open ();

	}


	public void OnSettingButtonPressed(){
		
		
		SETTINGSPAGE.Open();
		
	}

	public void OnPlayGamesButtonPressed(){

	}

	public void OnClickBraniacButton(){

		selectedGameMode = GAMEMODE.HARD;

		// Hard mode only starts after a rewarded video; with no connection or no ready ad, nothing
		// happens.
		if (ConnectionOK && Advertisement.IsReady("rewardedVideo")) {
			
			var options = new ShowOptions { resultCallback = OnAdFinished };
			
			Advertisement.Show ("rewardedVideo",options);
			
		} 


	}


	void OnAdFinished(ShowResult result){

		Debug.Log ("OnAdFinished");

		// The scene loads whatever the ad result is, including a skipped or failed video.
		if (selectedGameName == GAMECATEGORY.TREASUREPOT) {

			LoadLevel ("TpotHard");

		} else if (selectedGameName == GAMECATEGORY.MEMORYBOX) {

			LoadLevel ("MemoryBoxHard");

		} else if (selectedGameName == GAMECATEGORY.FRUITDROP) {

			LoadLevel ("FruitDrop");

		} else {

			LoadLevel ("BallPuzzle");

		}



	}

	public void OnClickEasyButton(){

		selectedGameMode = GAMEMODE.EASY;

		string[] easyScenes = new string[] { "MemoryBox", "FruitDrop", "TPotEasy", "BallPuzzle" };

		ADM.ShowBanner ();

		// The scene index is the category value minus one, so this assumes the categories run 1 to
		// 4 in the order of easyScenes.
		LoadLevel (easyScenes [((int)selectedGameName) - 1]);


	}



	public void OnGameButtonPressed(string buttonname){

		ShowHelp = true;

		if(buttonname == "mbox"){

			selectedGameName = GAMECATEGORY.MEMORYBOX; 
			
		}
		else if( buttonname == "tpot"){
			
			selectedGameName = GAMECATEGORY.TREASUREPOT;
			
		}
		else if(buttonname == "fdrop"){
			
			selectedGameName = GAMECATEGORY.FRUITDROP;

		}else{

			selectedGameName = GAMECATEGORY.BOXPUZZLE;

		}

		mainscreen.SetActive (false);
		levelscreen.SetActive (true);

		ADM.ShowBanner ();



	}

	public void OnHideLevelscreen(){
		
		
		ADM.HideBanner ();
		
		
	}


	public void OnHelpButtonPressed(){

		HelpScreenHome.Open ();

	}

}
