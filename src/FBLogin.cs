/*
 * Drives Facebook sign-in and the matching login or registration on the game's web service.
 * FBLoginpressed initialises the SDK if needed and asks for read permissions. FBLoginResult then
 * asks the Graph API for the user's first name and id, and FBGetDetails turns them into the shared
 * STATICS credentials before DoFBLogin sends them. If the service reports an unknown user, the
 * age-group selector opens, OnGetAgeGroup starts Register, and a successful registration runs
 * DoFBLogin again. Outcomes reach listeners through the static FBLoginCallBack and through OK
 * dialogs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FBLogin : MyUtils
{
	/// <summary>
	/// Called with false and an empty string when the SDK result fails, and with true after a
	/// successful service login. Failures inside DoFBLogin and Register only show a dialog.
	/// </summary>
	public static Action<bool, string> FBLoginCallBack;

    /// <summary>
    /// dd is appended to the user name in FBGetDetails: a first name of "Ann " with dd 5 gives
    /// "Ann5".
    /// </summary>
    public int dd;
    public int mm;
    public int yy;

    public string firstName = string.Empty;
    public string email = string.Empty;
    public string fbid = string.Empty;

    /// <summary>
    /// Kept across scene loads so T can find this component after scenes change. T returns null
    /// before any Awake has run.
    /// </summary>
    static GameObject holder;

    public int selectedd;
    public int selectedmm;
    public int selectedyy;

	public string minage = "21";
	public string maxage = "25";


    public static FBLogin T(){
        if(holder!=null){
            return holder.GetComponent<FBLogin>();
        }else{
            return null;
        }
    }

    void Awake()
    {
        // A later instance overwrites holder, so T returns the most recently awakened FBLogin.
        holder = gameObject;
        DontDestroyOnLoad(holder);
    }


    public void FBLoginpressed()
    {
		Debug.Log(FB.IsInitialized);

		if (FB.IsInitialized){
			
			// The same three permissions are requested on both paths, here and after Init
			// completes.
			var perms = new List<string>() { "public_profile", "email", "user_friends" };
			FB.LogInWithReadPermissions(perms, FBLoginResult);

		}else{
			FB.Init(OnInitComplete, OnHideUnity);
		}
    }

    private void OnInitComplete()
    {
		var perms = new List<string>() { "public_profile", "email", "user_friends" };
		FB.LogInWithReadPermissions(perms, FBLoginResult);
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    protected void FBGetDetails(IResult result)
    {
        if (result == null)
        {
			if(FBLoginCallBack!=null)
			{
				FBLoginCallBack(false, string.Empty);
			}
        }

        if (!string.IsNullOrEmpty(result.Error))
        {
			if (FBLoginCallBack != null)
			{
				FBLoginCallBack(false, string.Empty);
			}
        }
        else if (result.Cancelled)
        {

			if (FBLoginCallBack != null)
			{
				FBLoginCallBack(false, string.Empty);
			}
        }
        else
        {
            if (!string.IsNullOrEmpty(result.RawResult))
            {
                // The Graph reply is read as a flat string map, and only first_name and id are
                // taken from it.
                Dictionary<string, string> dict = JsonMapper.ToObject<Dictionary<string, string>>(result.RawResult);

                if (dict.ContainsKey("first_name"))
                {
					firstName = dict["first_name"];
                }

                if (dict.ContainsKey("id"))
                {
					fbid = dict["id"];
                }


				// Both values must be non-empty to go on; otherwise the method ends without a
				// callback.
				if (firstName!=string.Empty && fbid!=string.Empty)
                {
					// The Facebook id serves as the password. The email is built from a fixed
					// prefix, the id and a fixed domain.
					STATICS.Password = fbid;
                    STATICS.Email = "brainuseremail" + fbid + "@renreren.com";
                    STATICS.UserName = firstName.Trim()+dd.ToString();

                    StartCoroutine(DoFBLogin());
                }
            }
            else
            {
				if (FBLoginCallBack != null)
				{
					FBLoginCallBack(false, string.Empty);
				}
            }
        }
    }

    protected void FBLoginResult(IResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
			if (FBLoginCallBack != null)
			{
				FBLoginCallBack(false, string.Empty);
			}
        }
        else if (result.Cancelled)
        {
			if (FBLoginCallBack != null)
			{
				FBLoginCallBack(false, string.Empty);
			}
        }
        else
        {
            if (!string.IsNullOrEmpty(result.RawResult))
            {
                // A non-empty login reply leads to this second request, which fetches the profile
                // fields.
                FB.API("/me/?fields=first_name,id", HttpMethod.GET, FBGetDetails);
            }
            else
            {
                // An empty reply is only logged, and listeners are not told.
                Debug.Log("empty response");
            }
        }
    }

    public void OpenCallenderForFB()
    {
		FBAgeGroupSelecter.Open(this);
    }


	public void OnGetAgeGroup(string minag, string maxag)
	{
		minage = minag;
        maxage = maxag;

        StartCoroutine(Register());
	}


    /// <summary>
    /// Sets the same credentials as FBGetDetails, but without dd in the user name, then registers.
    /// </summary>
    public void OnGetSelectedDateForFb(int dd, int mm, int yyyy)
    {
        selectedd = dd;
        selectedmm = mm;
        selectedyy = yyyy;

		STATICS.Password = fbid;
        STATICS.Email = "brainuseremail" + fbid + "@renreren.com";
        STATICS.UserName = firstName.Trim();

        StartCoroutine(Register());
    }


    IEnumerator DoFBLogin()
    {
        if (ConnectionOK)
        {
            ShowSpinnerLoader(true);
			WWW w = WebServices.LoginUrl();
			yield return w;
            ShowSpinnerLoader(false);

            // A reply counts only if there is no transport error and the body is non-empty.
            bool noWWWError = System.String.IsNullOrEmpty(w.error) && !System.String.IsNullOrEmpty(w.text);

            if (noWWWError)
            {
                Hashtable data = JsonMapper.ToObject<Hashtable>(w.text);

                if (data.ContainsKey("Brain"))
                {

					// The Brain object is serialised again and read as a string map, so res_code,
					// UserID and res_msg can be looked up by key.
					Dictionary<string, string> brain = JsonMapper.ToObject<Dictionary<string, string>>(JsonMapper.ToObject(w.text)["Brain"].ToJson());

                    if (brain.ContainsKey("res_code"))
                    {
                        // A res_code of "1" means the service accepted the login.
                        if (brain["res_code"] == "1")
                        {
                            STATICS.isLoggedIn = true;
                            STATICS.UserId = brain["UserID"];

							Dialogs.ShowOKDialog(Translater.TransLate(94));

							STATICS.FBID = fbid;
							STATICS.isLoggedIn = true;

							if (FBLoginCallBack != null)
							{
								FBLoginCallBack(true, string.Empty);
							}
                        }
                        else
                        {
                            string errormsg = brain["res_msg"];

                            // Only this exact message leads to registration. Other failures clear
                            // the stored email and password.
                            if (errormsg.Equals("You are not a registered user."))
                            {
                                OpenCallenderForFB();
                            }
                            else
                            {
                                STATICS.Email = string.Empty;
                                STATICS.Password = string.Empty;

								Dialogs.ShowOKDialog(Translater.TransLate(118));
                            }
                        }
                    }
                    else
                    {

						STATICS.Email = string.Empty;
                        STATICS.Password = string.Empty;

						Dialogs.ShowOKDialog(Translater.TransLate(118));
                    }
                }
                else
                {

					STATICS.Email = string.Empty;
                    STATICS.Password = string.Empty;

					Dialogs.ShowOKDialog(Translater.TransLate(118));
                }
            }
            else
            {
				
				Dialogs.ShowOKDialog(Translater.TransLate(118));
            }
        }
        else
        {
			
			Dialogs.ShowOKDialog(Translater.TransLate(104));
        }
    }



    IEnumerator Register()
    {
        ShowSpinnerLoader(true);

		// The age range comes from the selector, or stays at the defaults if none was picked.
		WWW w = WebServices.RegisterUrl(minage, maxage);

        yield return w;
        ShowSpinnerLoader(false);

        if (!System.String.IsNullOrEmpty(w.error))
        {
            // A failed host lookup gets its own message, apart from other transport errors.
            if (w.error.Contains("Host not found"))
            {
				Dialogs.ShowOKDialog(Translater.TransLate(119));
            }
            else
            {
				Dialogs.ShowOKDialog(Translater.TransLate(118));
            }
        }
        else
        {

            JsonData reply = JsonMapper.ToObject(w.text);

            // The reply is read as a JSON array whose first element carries res_code and res_msg.
            string successcode = reply[0]["res_code"].ToString();

            if (successcode == "1")
            {
				// After registering, logging in again with the same STATICS credentials completes
				// sign-in.
				StartCoroutine(DoFBLogin());
			}
            else
            {
                string msg = reply[0]["res_msg"].ToString();
                if (msg.Equals("Email id already in taken."))
                {
					Dialogs.ShowOKDialog(Translater.TransLate(117));
                }
                else if (msg.Equals("The user name is already exists."))
                {
					Dialogs.ShowOKDialog(Translater.TransLate(122));
                }
                else
                {
					Dialogs.ShowOKDialog(Translater.TransLate(118));
                }
            }

        }
    }
}
