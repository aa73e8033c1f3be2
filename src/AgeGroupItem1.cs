/*
 * Acts as an age-range option labelled like the registration one, "min-max" or "50+" plus a
 * translated suffix. On pointer down it passes itself to the FBAgeGroupSelecter and does not
 * record the choice itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AgeGroupItem1 : MonoBehaviour, IPointerDownHandler
{

    public int minAge;
    public int maxAge;
    public Text txt;

    public FBAgeGroupSelecter fbageGroupselecter;
    [ContextMenu("GetText")]
    public void GetText()
    {
        txt = transform.GetComponentInChildren<Text>();
    }

   

	public void OnPointerDown(PointerEventData data)
	{


                fbageGroupselecter.OnAgeGroupChanged(this);
       
	}
    void OnEnable()
    {
        // A minAge of 50 or more shows "50+" whatever maxAge is; for example 18 and 24 give
        // "18-24" followed by the suffix.
        if (minAge < 50)
        {
            txt.text = minAge.ToString() + "-" + maxAge.ToString()+" "+Translater.TransLate(140);
        }
        else if (minAge >= 50)
        {
            txt.text = "50+" + " " + Translater.TransLate(140);
        }




    }
	

}
