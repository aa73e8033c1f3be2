/*
 * Shows the fruit drop help once after a game is picked on the home screen, unless the stored
 * do-not-show flag is set. Disabling the screen clears HOME.ShowHelp, and the toggle flips the
 * flag and its checkmark.
 */
using UnityEngine;

public class HelpScreen : MyUtils {

	[SerializeField] private GameObject helscreen,showhelpCheckmark;

	[SerializeField] private string donshowFruitDropHelp = "ShowFruitDropEasyHelp";

	void Start(){

		Debug.Log ("donshowFruitDropHelp:" + GetBool (donshowFruitDropHelp) + " HOME.ShowHelp:" + HOME.ShowHelp);

		if (HOME.ShowHelp) {

			if (GetBool (donshowFruitDropHelp)) {

				gameObject.SetActive (false);


			} else {


				helscreen.SetActive (true);




			}



		} else {

			gameObject.SetActive (false);

		}


	}

	void OnEnable(){

		showhelpCheckmark.SetActive (GetBool (donshowFruitDropHelp));


	}

	void OnDisable(){

		HOME.ShowHelp = false;


	}



	public void OnShowFruitDropHelpToggle(){
		
		SetBool (donshowFruitDropHelp, !GetBool (donshowFruitDropHelp));
		showhelpCheckmark.SetActive (GetBool (donshowFruitDropHelp));
		
	}
}
