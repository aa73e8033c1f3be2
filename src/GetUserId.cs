using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class GetUserId : MyUtils {

	public static void Init(){

		

		GameObject h = new GameObject ("useridgettting");
		DontDestroyOnLoad (h);

		GetUserId g = h.AddComponent<GetUserId> ();

		g.StartCoroutine (g.DownloadProfileData ());
		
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




				Hashtable wR = JsonMapper.ToObject<Hashtable> (jsn);
				
				JsonData jsonDataWHoleResponse = JsonMapper.ToObject (jsn);
				
				if (wR.ContainsKey ("PROFILE")) {
					
					JsonData profileData = JsonMapper.ToObject (jsonDataWHoleResponse ["PROFILE"].ToJson ());

						STATICS.Email = jsonDataWHoleResponse ["usermail"].ToString ();

						STATICS.UserName = jsonDataWHoleResponse ["UserName"].ToString ();



						STATICS.AgeGroup = jsonDataWHoleResponse["AgeGroup"].ToString();
					
				}

				Destroy (gameObject);


			} else {

				Dialogs.ShowOKDialog (Translater.TransLate (118));

				Destroy (gameObject);



			}

		} else {

			Dialogs.ShowOKDialog (Translater.TransLate (104));

			Destroy (gameObject);


		}
		
	}
}
