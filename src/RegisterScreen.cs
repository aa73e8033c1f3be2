/*
 * The register screen: checks the form, registers the user and opens the login screen on success;
 * its other buttons log in with an existing account or Facebook (which closes it once logged in), or
 * go on without logging in.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public class RegisterScreen : MyUtils {

	public string minage = string.Empty, maxage = string.Empty;

	[SerializeField]
	GameObject usernamefield, emailfield, passwordfield;

	public static void Open(){

		Instantiate (Resources.Load<GameObject> ("REGISTERSCREEN"));
	}

	public void OnRegisterButtonPressed(){

		string username = TxtF (usernamefield).text;

		if (username == string.Empty) {
			Dialogs.ShowOKDialog (Translater.TransLate (98));
		} else if (username.Contains (" ")) {
			Dialogs.ShowOKDialog (Translater.TransLate (121));
		} else if (!IsValidEmail (TxtF (emailfield).text)) {
			Dialogs.ShowOKDialog (Translater.TransLate (99));
		} else if (TxtF (passwordfield).text == string.Empty) {
			Dialogs.ShowOKDialog (Translater.TransLate (100));
		} else if (minage == string.Empty) {
			Dialogs.ShowOKDialog (Translater.TransLate (103));
		} else {
			STATICS.Email = TxtF (emailfield).text;
			STATICS.Password = TxtF (passwordfield).text;
			STATICS.UserName = username;
			StartCoroutine (Register ());
		}
	}

	IEnumerator Register(){

		ShowSpinnerLoader (true);
		WWW w = WebServices.RegisterUrl (minage, maxage);
		yield return w;
		ShowSpinnerLoader (false);

		if (!string.IsNullOrEmpty (w.error)) {
			Dialogs.ShowOKDialog (Translater.TransLate (w.error.Contains ("Host not found") ? 119 : 118));
		} else {
			JsonData reply = JsonMapper.ToObject (w.text);

			if (reply [0] ["res_code"].ToString () == "1") {
				Dialogs.ShowOKDialog (Translater.TransLate (106));
				Loginscreen.Open ();
				Destroy (gameObject);
			} else {
				string msg = reply [0] ["res_msg"].ToString ();
				if (msg.Equals ("Email id already in taken.")) {
					Dialogs.ShowOKDialog (Translater.TransLate (117));
				} else if (msg.Equals ("The user name is already exists.")) {
					Dialogs.ShowOKDialog (Translater.TransLate (122));
				} else {
					Dialogs.ShowOKDialog (Translater.TransLate (118));
				}
			}
		}
	}

	public void OnLoginWithExistingAccountPressed(){

		Loginscreen.Open ();
		Destroy (gameObject);
	}

	public void OnFBLoginPressed(){

		FBLogin.FBLoginCallBack = OnFBLogin;
		FBLogin.T ().FBLoginpressed ();
	}

	// A Facebook login that went through closes the screen, as going on to the login screen does.
	void OnFBLogin(bool loggedIn, string message){

		if (loggedIn && this != null) {
			Destroy (gameObject);
		}
	}

	public void OnContinueWithoutLoginPressed(){

		Destroy (gameObject);
	}
}
