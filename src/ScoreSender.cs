/*
 * Sends the score of a finished round for the selected game and mode when the user is logged in,
 * from a coroutine on an object of its own that survives scene loads and is destroyed once the
 * reply is in. Nothing is sent when not logged in.
 */
using UnityEngine;
using System.Collections;

public class ScoreSender : MyUtils {

	public static void SendScore(int points, int time, float accuracy, bool won){

		if (!STATICS.isLoggedIn)
			return;

		GameObject holder = new GameObject ("scoresender");
		DontDestroyOnLoad (holder);

		ScoreSender sender = holder.AddComponent<ScoreSender> ();

		sender.StartCoroutine (sender.Send (WebServices.SaveScoreUrl (HOME.selectedGameName, HOME.selectedGameMode, points, time, accuracy, won)));
	}

	IEnumerator Send(string url){

		WWW w = new WWW (url);
		yield return w;

		Debug.Log (w.text);

		Destroy (gameObject);
	}
}
