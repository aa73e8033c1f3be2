/*
 * The settings page: switches sound, music and the language, shows their state and closes.
 */
using UnityEngine;

public class SETTINGSPAGE : MyUtils {

	[SerializeField]
	GameObject titletext, soundtext, musictext, languagetext, englishtext, spanishtext;

	public static void Open(){

		Instantiate (Resources.Load<GameObject> ("SETTINGSPAGE"));
	}

	/// <summary>
	/// Refreshing on each enable shows the stored settings whenever the page appears.
	/// </summary>
	void OnEnable(){

		Refresh ();
	}

	void Refresh(){

		titletext.TransLate (83);
		Txt (soundtext).text = State (44, !Settings.isSoundMute);
		Txt (musictext).text = State (45, !Settings.isMusicMute);
		// Any language other than "en" shows text 37 beside label 35.
		Txt (languagetext).text = Translater.TransLate (35) + " " + Translater.TransLate (Settings.Language == "en" ? 36 : 37);
		englishtext.TransLate (36);
		spanishtext.TransLate (37);
	}

	/// <summary>
	/// Trims the label and appends the state word from Translater.TXT; for example, sound not muted
	/// gives label 44 followed by On or Sí.
	/// </summary>
	string State(int label, bool on){

		return Translater.TransLate (label).Trim () + " " + (on ? Translater.TXT ("On", "Sí") : Translater.TXT ("Off", "No"));
	}

	public void OnSoundButtonPressed(){

		// Each toggle writes through Settings before the texts are redrawn.
		Settings.isSoundMute = !Settings.isSoundMute;
		Refresh ();
	}

	public void OnMusicButtonPressed(){

		Settings.isMusicMute = !Settings.isMusicMute;
		Refresh ();
	}

	public void OnLanguageSelected(string lang){

		Settings.Language = lang;
		Refresh ();
	}

	public void OnCloseButtonPressed(){

		Destroy (gameObject);
	}
}
