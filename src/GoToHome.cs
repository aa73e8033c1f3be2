/*
 * Loads the Home scene when this object's button is clicked.
 */
using UnityEngine;

public class GoToHome : MyUtils {

	void Start(){
		GetBtn ().onClick.AddListener (() => {
			OnClick ();
		}); 
	}


	void OnClick(){

		Application.LoadLevel("Home");
	}
}
