/*
 * Plays the button click unless sound is muted, destroying the copy once its clip has played.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static void PlayButtonSound(){

		if (!Settings.isSoundMute) {
			GameObject go = Instantiate (Resources.Load<GameObject> ("buttonSound"));
			Destroy (go, go.GetComponent<AudioSource> ().clip.length);
		}
	}
}
