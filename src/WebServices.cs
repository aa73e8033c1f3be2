/*
 * Builds the requests to the game's web server: MyUtils.baseUrl, the endpoint and its query, each
 * value escaped. Game and mode are sent as CategoryAndMode numbers; the user's details come from
 * STATICS. Methods whose callers wait on the reply return the started WWW, the others the url.
 */
using System;
using System.Globalization;
using UnityEngine;

public class WebServices {

	static string Url(string endpoint, params string[] query){

		string url = MyUtils.baseUrl + endpoint + "?";
		for (int i = 0; i < query.Length; i += 2) {
			url += (i > 0 ? "&" : "") + query [i] + "=" + Uri.EscapeDataString (query [i + 1]);
		}
		return url;
	}

	static string Game(GAMECATEGORY game){

		return CategoryAndMode.GetCategory (game).ToString ();
	}

	static string Mode(GAMEMODE mode){

		return CategoryAndMode.GetMode (mode).ToString ();
	}

	public static string PROFILEURL(){

		return Url ("profile", "userid", STATICS.UserId);
	}

	public static WWW LoginUrl(){

		return new WWW (Url ("login", "email", STATICS.Email, "password", STATICS.Password));
	}

	public static WWW RegisterUrl(string minage, string maxage){

		return new WWW (Url ("register", "username", STATICS.UserName, "email", STATICS.Email, "password", STATICS.Password, "minage", minage, "maxage", maxage));
	}

	public static string ForgetPasswordUrl(string email){

		return Url ("forgotpassword", "email", email);
	}

	public static string SaveScoreUrl(GAMECATEGORY game, GAMEMODE mode, int points, int time, float accuracy, bool won){

		return Url ("savescore", "userid", STATICS.UserId, "game", Game (game), "mode", Mode (mode), "points", points.ToString (),
			"time", time.ToString (), "accuracy", accuracy.ToString (CultureInfo.InvariantCulture), "won", won ? "1" : "0");
	}

	public static WWW GetPointLeaderBoard(GAMEMODE mode, GAMECATEGORY game){

		return new WWW (Url ("pointleaderboard", "game", Game (game), "mode", Mode (mode)));
	}

	public static WWW GetPercentLeaderBoard(GAMEMODE mode, GAMECATEGORY game, string type){

		return new WWW (Url ("percentleaderboard", "game", Game (game), "mode", Mode (mode), "type", type));
	}

	public static WWW GetTopAgeLeaderBoard(GAMEMODE mode, GAMECATEGORY game){

		return new WWW (Url ("topageleaderboard", "game", Game (game), "mode", Mode (mode)));
	}

	public static WWW GetTopAgeGoupLeaderBoard(GAMEMODE mode, GAMECATEGORY game, string agegroup){

		return new WWW (Url ("agegroupleaderboard", "game", Game (game), "mode", Mode (mode), "agegroup", agegroup));
	}
}
