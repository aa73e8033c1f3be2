/*
 * Login dialog loaded from Resources. It validates email and password, stores them in STATICS, and
 * then requests WebServices.LoginUrl(), which takes no arguments. On success it marks the user
 * logged in, stores the user id, reports to the optional callback and destroys itself. A second
 * window sends a reset-password request and returns to login when the user confirms the success
 * dialog. Cancel and forgot-password also report to the callback before the screen is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;


public class Loginscreen : MyUtils
{
    /// <summary>
    /// Most recently opened instance, set by Open so a callback can be attached.
    /// </summary>
    private static Loginscreen T;
    [SerializeField]
    private InputField email;
    [SerializeField]
    private InputField emailToResetpw;
    [SerializeField]
    private InputField password;
    [SerializeField]
    private GameObject loginWindow;
    [SerializeField]
    private GameObject resetPwWindow;


    /// <summary>
    /// Optional. Each method here that destroys the screen invokes it first when it is set.
    /// </summary>
    public System.Action<LOGINSCREENACTION> callBackFuntion;

    public void CloseLoginScreen()
    {
        if (callBackFuntion != null)
        {
            callBackFuntion(LOGINSCREENACTION.CANCELLED);
        }
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Checks the email first, then the password. Only when both pass are the credentials stored
    /// and the request started.
    /// </summary>
    public void OnLoginButtonPressed()
    {
        bool isValidEmail = MyUtils.IsValidEmail(email.text);
        if (!isValidEmail)
        {
            Dialogs.ShowOKDialog(Translater.TransLate(102));
        }
        else if (password.text == string.Empty)
        {
            Dialogs.ShowOKDialog(Translater.TransLate(103));
        }
        else if (isValidEmail && password.text != string.Empty)
        {
            // The credentials are stored globally before the request. A server rejection clears
            // them; a transport failure does not.
            STATICS.Email = email.text;
            STATICS.Password = password.text;
            StartCoroutine(DoLogin());
        }
    }

    public void OnResetPasswordSubmitPressed()
    {
        if (MyUtils.IsValidEmail(emailToResetpw.text))
        {
            StartCoroutine(ResetPassword());
        }
        else
        {
            Dialogs.ShowOKDialog(Translater.TransLate(102));
        }
        
    }

    /// <summary>
    /// An empty response ends silently. res_code "1" shows a success dialog whose OK returns to the
    /// login window. Any other code shows one of two messages, picked by exact comparison with an
    /// English server text.
    /// </summary>
    private IEnumerator ResetPassword()
    {
        if (MyUtils.ConnectionOK)
        {
            ShowSpinnerLoader(true);
            WWW www = new WWW(WebServices.ForgetPasswordUrl(emailToResetpw.text));
            yield return www;
            Debug.Log(www.text);
            ShowSpinnerLoader(false);
            if (!string.IsNullOrEmpty(www.text))
            {
                Hashtable data = JsonMapper.ToObject<Hashtable>(www.text);
                if (data.ContainsKey("Brain"))
                {
                    JsonData jdt = JsonMapper.ToObject(www.text);
                    if (jdt["Brain"]["res_code"].ToString() == "1")
                    {
                        Dialogs.ShowOKDialog(Translater.TransLate ( 134), GetBackToLogin);
                    }
                    else
                    {                       
                        string emsg = jdt["Brain"]["res_msg"].ToString();
                        if(emsg == "Please enter valid email and password.")
                        {
                            Dialogs.ShowOKDialog(Translater.TransLate(102));
                        }
                        else
                        {
                            Dialogs.ShowOKDialog(Translater.TransLate(118));
                        }
                    }
                }
            }
        }
        else
        {
            Dialogs.ShowOKDialog(Translater.TransLate(104));
        }
    }

    public void GetBackToLogin()
    {
        resetPwWindow.SetActive(false);
        loginWindow.SetActive(true);
    }

    /// <summary>
    /// Relies on STATICS.Email and STATICS.Password having been set by OnLoginButtonPressed.
    /// </summary>
    private IEnumerator DoLogin()
    {
        if (MyUtils.ConnectionOK)
        {
            ShowSpinnerLoader(true);
            WWW www = WebServices.LoginUrl();
            yield return www;
            ShowSpinnerLoader(false);
            // Proceeds only when there is no transport error and the body is non-empty.
            bool noWWWError = string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text);
            if (noWWWError)
            {
                Hashtable data = JsonMapper.ToObject<Hashtable>(www.text);
                if (data.ContainsKey("Brain"))
                {
                    JsonData jd = JsonMapper.ToObject(www.text);
                    // "Brain" is mapped to Dictionary<string, string>, so its values must all be
                    // JSON strings. "UserID" is read from it on success.
                    Dictionary<string, string> brain = JsonMapper.ToObject<Dictionary<string, string>>(jd["Brain"].ToJson());
                    if (brain.ContainsKey("res_code"))
                    {
                        if (brain["res_code"] == "1")
                        {
                            STATICS.isLoggedIn = true;
                            STATICS.UserId = brain["UserID"];
                            Dialogs.ShowOKDialog(Translater.TransLate(94));
                            if (callBackFuntion != null)
                            {
                                // The callback runs before GetUserId.Init and before the screen is
                                // destroyed.
                                callBackFuntion(LOGINSCREENACTION.LOGINSUCCESS);
                            }
                            GetUserId.Init();
                            Destroy(this.gameObject);
                        }
                        else
                        {
                            STATICS.Email = string.Empty;
                            STATICS.Password = string.Empty;
                            string errormsg = brain["res_msg"];
                            // Both exact English server texts map to the same translated message;
                            // any other text gets the generic one.
                            if (errormsg.Equals("Please enter valid email and password.")
                            || errormsg.Equals("You are not a registered user."))
                            {
                                Dialogs.ShowOKDialog(Translater.TransLate(124));
                            }
                            else
                            {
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

    /// <summary>
    /// Expects a "result" key, plus "errormsg" on failure; a missing key throws
    /// KeyNotFoundException. Success closes through CloseLoginScreen, which reports CANCELLED to
    /// the callback.
    /// </summary>
    public void OnLoginResponse(Dictionary<string,string> data)
    {
        bool isSuccess = data["result"] == "success";
        if (isSuccess)
        {
            Dialogs.ShowOKDialog(Translater.TransLate(94));
            CloseLoginScreen();
        }
        else
        {
            string errormsg = data["errormsg"];
            Dialogs.ShowOKDialog(errormsg);
        }
    }

    public void OnForgotPasswordClicked()
    {
        if (callBackFuntion != null)
        {
            callBackFuntion(LOGINSCREENACTION.FORGOTPASSWORDPRESSED);
        }
        Destroy(this.gameObject);
    }

    public static void Open()
    {
        GameObject go = Instantiate(Resources.Load<GameObject>("LOGINSCREEN"));
        T = go.GetComponent<Loginscreen>();
    }

    public static void Open(System.Action<LOGINSCREENACTION> callback)
    {
        GameObject go = Instantiate(Resources.Load<GameObject>("LOGINSCREEN"));
        T = go.GetComponent<Loginscreen>();
        // Assigned right after Instantiate returns, before any button on the new screen can be
        // clicked.
        T.callBackFuntion = callback;
    }
}
