/*
 * Fetches the user's profile once from WebServices.PROFILEURL on a persistent object and stores
 * the email, user name and age group in STATICS. Init creates that object and starts the download,
 * and each path through the download ends by destroying it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class GetUserId : MyUtils {

	public static void Init(){

		

		GameObject holder = new GameObject ("useridgettting");
		DontDestroyOnLoad (holder);

		GetUserId getter = holder.AddComponent<GetUserId> ();

		getter.StartCoroutine (getter.DownloadProfileData ());
		
	}

	IEnumerator DownloadProfileData()
	{

		if (ConnectionOK) {


			string url = WebServices.PROFILEURL ();
			WWW w = new WWW (url);

			ShowSpinnerLoader (true);
			yield return w;


			string jsn = w.text;

			

			Debug.Log (w.text);
			
			ShowSpinnerLoader (false);


			if (!string.IsNullOrEmpty (w.text)) {




				Hashtable replyTable = JsonMapper.ToObject<Hashtable> (jsn);
				
				JsonData reply = JsonMapper.ToObject (jsn);
				
				// The fields are read only when the reply has a PROFILE key, and they are taken
				// from the top-level reply.
				if (replyTable.ContainsKey ("PROFILE")) {
					
					JsonData profileData = JsonMapper.ToObject (reply ["PROFILE"].ToJson ());

						STATICS.Email = reply ["usermail"].ToString ();

						STATICS.UserName = reply ["UserName"].ToString ();



						STATICS.AgeGroup = reply["AgeGroup"].ToString();
					
				}

				Destroy (gameObject);


			} else {

				Dialogs.ShowOKDialog (Translater.TransLate (118));

				Destroy (gameObject);



			}

		} else {

			// With no connection, no request is made and only a translated dialog is shown.
			Dialogs.ShowOKDialog (Translater.TransLate (104));

			Destroy (gameObject);


		}
		
	}
}
