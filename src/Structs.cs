/*
 * Declares shared callback delegates, the game enums, and two serializable structs for leaderboard
 * and profile data.
 */
using UnityEngine;

public delegate void timeUpAction();

public delegate void puzzleResultAction(bool isWin);

public enum DateType {YEAR,MONTH,DAY}
/// <summary>
/// Each value equals its point amount, so casting gives that amount; (int)PointsType.FIFTY is 50.
/// </summary>
public enum PointsType{ZERO=0,FIVE=5,TEN=10,FIFTY=50,HUNDRED=100}
public enum LOGINSCREENACTION {CANCELLED,LOGINSUCCESS,LOGINFAILDED,FORGOTPASSWORDPRESSED}
public enum GAMECATEGORY {NONE,MEMORYBOX,FRUITDROP,TREASUREPOT,BOXPUZZLE}

/// <summary>
/// The declared order makes HARD 1 and MEDIUM 2, so any mode stored as an int depends on this
/// order.
/// </summary>
public enum GAMEMODE {EASY,HARD,MEDIUM}

public enum LEADERBOARDRANKTYPE{POINTS,ACCURACY,AVGTIME,AGEGROUP,AGE}
/// <summary>
/// Serializable so Unity can show and save it; the score is kept as text.
/// </summary>
[System.Serializable]
public struct RANKERDATA{
	public string username;
	public int rank;
	public string scoredata;
	public LEADERBOARDRANKTYPE ranktype;
}
[System.Serializable]
public struct ProfileDataStruct{
	public string points,agegrouprank,overallrank;
	 
	public string points2, points2agegrouprank,points2overallrank;
}
public enum TextKeys{UNKNOWN,CONNECTIONERROR, INVALIDEMAILPASSWORD,INVALIDEMAIL,INVALIDPASSWORD,INVALID_DOB,INVALID_USERNAME,LOGIN_SUCCESS,REGISTER_SUCCESS}
