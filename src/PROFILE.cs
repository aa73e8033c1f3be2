/*
 * The profile reply read into the user's name, age group and the scores of each mode.
 */
using LitJson;

[System.Serializable]
public class PROFILE {

	public string username, agegroup;
	public PROFILETYPE easy = new PROFILETYPE (), hard = new PROFILETYPE ();

	public void Init(string json){

		JsonData jd = JsonMapper.ToObject (json);
		username = jd ["UserName"].ToString ();
		agegroup = jd ["AgeGroup"].ToString ();
		easy = JsonMapper.ToObject<PROFILETYPE> (jd ["PROFILE"] ["easy"].ToJson ());
		hard = JsonMapper.ToObject<PROFILETYPE> (jd ["PROFILE"] ["hard"].ToJson ());
	}

	public PROFILETYPE getProfile(string mode){

		return mode == "hard" ? hard : easy;
	}
}
