/*
 * Shows the user's profile in a prefab loaded from Resources, with one panel per game and a tab
 * for each data mode. Awake selects the easy tab and starts a download of the profile text. A
 * non-empty response fills the panels and shows the canvas. No connection or an empty reply shows
 * a dialog and destroys the screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ProfileScreen : MyUtils {
	static GameObject holder;
	public string jsn;
	public PROFILE profile;
	[SerializeField]
	GameObject
		maincanvas,
		usernametext,
		agerouptext,
		ageinfotext;
	[SerializeField]
	ProfileGameData[] prfGameData;
	[SerializeField]
	GameObject
		easytabbtn,
		braniaktabbtn;
	GameObject selectedTab;
	[HideInInspector]
	public Color normaltabcolor, selectedtabColor;
	//Home page btn
	public void OnHomeButtonPressed() {
		Destroy (this.gameObject);
	}
	static ProfileScreen T { get { return holder.GetComponent<ProfileScreen > (); } }
	public static void Open() {
		holder = Instantiate (Resources.Load<GameObject> ("PROFILE"));
	}

	/***************** Show Profile Data on Canvas ******************/
	public void ShowData(string datamode) {
		PROFILETYPE modeProfile = profile.getProfile( datamode);
		ProfileGameData progm;
		ProfileDataStruct profiledata;
		var gameTitles = new string[] { "FRUIT DROP", "MEMORY BOX", "TREASURE POT", "PUZZLE BALL" };

		// Set the game specific values for show
		for( int i = 0 ; i < prfGameData.Length ; i ++) {
			progm = prfGameData [i];
			profiledata = modeProfile.game [i];

			progm.gameHeading.text = gameTitles[i];
			// The first game's label uses a different translation key from the others.
			progm.tAccuracyOrAvgTimeLabel.gameObject.TransLate(i==0?68:66);
			progm.points.text = profiledata.points;
			progm.agegrouprank.text = profiledata.agegrouprank;
			progm.overallrank.text = profiledata.overallrank;

			progm.points2.text = profiledata.points2;
			progm.points2agegrouprank.text = profiledata.points2agegrouprank;
			progm.points2overallrank.text = profiledata.points2overallrank;
		}
	}
	/***************** Show Profile Data on Canvas ******************/
    void Awake() {
		selectedTab = easytabbtn;
		Txt (usernametext).text = STATICS.UserName;
		StartCoroutine (DownloadProfileData ());
	}
	public void OnTabChanged(GameObject tab) {
		if ( tab != selectedTab ) {
			selectedTab = tab;
			Txt (tab).color = selectedtabColor;
			// The other of the two tabs is reset to the normal colour, so only the chosen tab
			// stays highlighted.
			Txt (tab.Equals(easytabbtn) ? braniaktabbtn : easytabbtn).color = normaltabcolor ;
			OnDisplayDataChanged ( tab);
		}
	}
	public void OnDisplayDataChanged(GameObject tb) {
		// The tab object's name is used as the data mode, so tabs must be named after the modes
		// getProfile accepts, such as "easy".
		ShowData(tb.name);
	}
	IEnumerator DownloadProfileData() {
		if (ConnectionOK) {
			string url = WebServices.PROFILEURL ();
			WWW w = new WWW (url);
			ShowSpinnerLoader (true);
			yield return w;
			jsn = w.text;
			ShowSpinnerLoader (false);

			// The raw reply is stored in jsn before this check, even when it is empty.
			if (!string.IsNullOrEmpty (w.text)) {
				profile.Init ( w.text);
				ShowData ("easy");
				maincanvas.SetActive (true);
				Txt (usernametext).text = profile.username;
				Txt (agerouptext).text = profile.agegroup;
			}
			else
			{
				Dialogs.ShowOKDialog(118.TransLate());
				Destroy (gameObject);
			}
		} else {
			Dialogs.ShowOKDialog (104.TransLate());
			Destroy (gameObject);
		}
	}
}
