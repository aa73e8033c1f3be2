/*
 * Acts as a tappable age-range choice for registration. On enable it labels itself "min-max" (or
 * "50+" when the minimum is 50 or more) followed by a translated suffix. On pointer down it writes
 * the range as strings to the register screen, copies its label to the main text, shows that
 * text's parent and hides the age-group screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AgeGroupItem : MonoBehaviour, IPointerDownHandler
{

	public int minAge;
	public int maxAge;
	public Text txt;
	public Text mainText;
	public GameObject ageGroupScreen;
	public RegisterScreen registerscript;
	/// <summary>
	/// Editor context-menu action that fills txt from the first Text found among the children.
	/// </summary>
	[ContextMenu("GetText")]
	public void GetText()
	{
		txt = transform.GetComponentInChildren<Text>();
	}


	public void OnPointerDown(PointerEventData data)
	{
		registerscript.minage =   minAge.ToString();
		registerscript.maxage =  maxAge.ToString();
		mainText.text = txt.text;
		mainText.transform.parent.gameObject.SetActive(true);
		ageGroupScreen.SetActive(false);
	}
	void OnEnable()
	{
		if (minAge < 50) {
			txt.text = minAge.ToString () + "-" + maxAge.ToString () + " " + Translater.TransLate(140);
		} else if (minAge >= 50) {
			txt.text = "50+" +" "+ Translater.TransLate(140);
		}

		
	}
}
