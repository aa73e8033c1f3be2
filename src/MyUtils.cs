/*
 * Gathers static helpers for scene loading, rounding, e-mail checks, connection status, saved
 * settings and the loading indicator, and protected component getters meant for subclasses. The
 * getters without a GameObject argument read from the calling object itself. Bool settings are
 * stored as the strings "true" and "false", so SetBool and GetBool must be used as a pair. Every
 * setting write calls PlayerPrefs.Save immediately.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
public class MyUtils : MonoBehaviour {

    
    public static void LoadLevel(string scenename) {

       SceneManager.LoadScene(scenename);

        
    }
    

    protected SpriteRenderer Renderer2D(GameObject g) {

        return g.GetComponent<SpriteRenderer>();
    }

    protected BoxCollider  boxCollider(GameObject g) {

        return g.GetComponent<BoxCollider>();
    }

    protected Collider collider(GameObject g) {

        return g.GetComponent<Collider>();
    }
    /// <summary>
    /// Unity's float overload includes max, so both ends can be returned.
    /// </summary>
    protected float RandomNumber(float min, float max)
    {

        return UnityEngine.Random.Range(min, max);
    }
    /// <summary>
    /// Unity's int overload excludes max: RandomNumber(0, 3) yields 0, 1 or 2.
    /// </summary>
    protected int RandomNumber(int min, int max)
    {

        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// A fixed string that ends in a slash, so callers append endpoint paths directly.
    /// </summary>
    public static  string baseUrl
    {

        get {

            return "http://api.example/app/apis/";


        }
    }


    protected Button GetBtn() {

        return GetComponent<Button>();
    }
    protected Button GetBtn(GameObject g) {

        return g.GetComponent<Button>();
    }
    protected Image GetImage() {

        return GetComponent<Image>();
    }
    protected Image GetImage(GameObject g) {

        return g.GetComponent<Image>();
    }

    protected Image GetImage(Transform g)
    {

        return g.GetComponent<Image>();
    }

    protected Image GetChildImage(GameObject g,int childIndex)
    {

        return g.transform.GetChild(childIndex).GetComponent<Image>();
    }

    /// <summary>
    /// Color is a struct, so the copy is changed and then written back; without the assignment on
    /// the last line the alpha would not change.
    /// </summary>
    protected void SetImageAlfa(GameObject g, float alfa) {

		Color clr = GetImage (g).color;
		clr.a = alfa;
		GetImage (g).color =clr;

    }

    protected Text Txt()
    {

        return GetComponent<Text>();
    }
    protected Text Txt(GameObject g)
    {

        return g.GetComponent<Text>();
    }
    protected InputField TxtF(GameObject g)
    {

        return g.GetComponent<InputField>();
    }

    protected RectTransform GetRect()
    {

        return GetComponent<RectTransform>();
    }
    /// <summary>
    /// GetWorldCorners fills corners in the order bottom-left, top-left, top-right, bottom-right,
    /// so [0] to [3] is the width and [0] to [1] is the height; world corners include parent
    /// scaling.
    /// </summary>
    protected Vector2 RectSize3D(GameObject g) {

		Vector3[] BoundsCorners = new Vector3[4];
		RectTransform rt = g.GetComponent<RectTransform> ();
		rt.GetWorldCorners (BoundsCorners);
		return new Vector2 (Vector3.Distance (BoundsCorners [0], BoundsCorners [3]), Vector3.Distance (BoundsCorners [0], BoundsCorners [1]));

    }
    /// <summary>
    /// Same corner order as RectSize3D but in local space, so parent scale is left out: a 100 by 50
    /// rect gives (100, 50).
    /// </summary>
    protected Vector2 LocalRecctSize(GameObject g) {

		Vector3[] BoundsCorners = new Vector3[4];
		RectTransform rt = g.GetComponent<RectTransform> ();
		rt.GetLocalCorners (BoundsCorners);
		return new Vector2 (Vector3.Distance (BoundsCorners [0], BoundsCorners [3]), Vector3.Distance (BoundsCorners [0], BoundsCorners [1]));

    }


    protected RectTransform GetRect(GameObject g)
    {

        return g.GetComponent<RectTransform>();
    }

    public static RectTransform GetRectt(GameObject g)
    {

        return g.GetComponent<RectTransform>();
    }

    protected Rigidbody2D RgBody2d()
    {

        return GetComponent<Rigidbody2D>();
    }
    protected Rigidbody2D RgBody2d(GameObject g)
    {

        return g.GetComponent<Rigidbody2D>();
    }

    protected Rigidbody RgBody()
    {

        return GetComponent<Rigidbody>();
    }
    protected Rigidbody RgBody(GameObject g)
    {

        return g.GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Math.Round uses banker's rounding by default and throws if number is outside 0 to 15;
    /// Round(1.25f, 1) gives 1.2.
    /// </summary>
    public static float  Round(float val,int number) {

		double x = val;
		 
		return  (float)Math.Round(x, number);
    }


    /// <summary>
    /// Zero offsets make the rect exactly match its anchor area, so a panel with stretched anchors
    /// fills its parent.
    /// </summary>
    public static void  PannelOffsetZero(GameObject g) {

		RectTransform rt = GetRectt (g);
		rt.offsetMax = Vector2.zero;
		rt.offsetMin = Vector2.zero;
    }


	public static bool ConnectionOK
	{

		get
		{
			return ConnectionChecker.isAvailable;

		}
	}

    /// <summary>
    /// Requires a local part of the listed characters with no leading, trailing or doubled dots,
    /// and a domain of at least two labels that each start with a letter and use hyphens only
    /// between letters or digits; a null email throws.
    /// </summary>
    public static bool  IsValidEmail(string email) {

        Regex RegexTest = new Regex(@"^[-!#$%&'*+/0-9=?A-Z^_a-z{|}~](\.?[-!#$%&'*+/0-9=?A-Z^_a-z{|}~])*@[a-zA-Z](-?[a-zA-Z0-9])*(\.[a-zA-Z](-?[a-zA-Z0-9])*)+$");

	return RegexTest.IsMatch(email);
  }

    public static void SetInt(string key, int val)
    {
        PlayerPrefs.SetInt(key, val);
        PlayerPrefs.Save();
    }

    public static void SetString(string key, string val)
    {
        PlayerPrefs.SetString(key, val);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Writes a string, not an int, so GetBool must be used to read it back.
    /// </summary>
    public static void  SetBool(string key, bool val) {

		string v = "false";
		if (val)
			v = "true";

		PlayerPrefs.SetString (key, v);
		PlayerPrefs.Save ();
    }

    /// <summary>
    /// Returns true only for the exact string "true"; a missing key or any other value gives false.
    /// </summary>
    public static bool  GetBool(string key) {

        if (PlayerPrefs.HasKey(key))
        {
            string v = PlayerPrefs.GetString(key);
            if (v == "true")
                return true;
            else
                return false;
        }
        else
            return false;
    }

    /// <summary>
    /// A missing key gives an empty string instead of PlayerPrefs' default.
    /// </summary>
    public static string GetString(string key)
    {

        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetString(key);
        else
            return string.Empty;
    }

    public static void ShowSpinnerLoader(bool showhide) {

        Spinner123.ShowSpinner(showhide);
    }


}
