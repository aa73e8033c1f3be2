/*
 * The player's settings, kept in PlayerPrefs through MyUtils so they last between runs. Language
 * is "en" until Spanish ("es") is chosen.
 */
public class Settings {

	public static string Language {
		get {
			string l = MyUtils.GetString ("Language");
			return l == string.Empty ? "en" : l;
		}
		set { MyUtils.SetString ("Language", value); }
	}

	public static bool isSoundMute {
		get { return MyUtils.GetBool ("SoundMute"); }
		set { MyUtils.SetBool ("SoundMute", value); }
	}

	public static bool isMusicMute {
		get { return MyUtils.GetBool ("MusicMute"); }
		set { MyUtils.SetBool ("MusicMute", value); }
	}
}
