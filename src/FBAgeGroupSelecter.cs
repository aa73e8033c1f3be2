/*
 * Lets the player pick an age range before a Facebook registration. Open creates the selector from
 * its prefab and links it to the FBLogin that asked. Tapping an item moves the highlight and
 * stores its range, and closing hands the range back to FBLogin and destroys the selector.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBAgeGroupSelecter : MonoBehaviour
{
	public FBLogin fblogin;
	public Image lastSelected;
	public Color normalColor;
	public Color selectionColor;
	/// <summary>
	/// These defaults are sent if the player closes without choosing.
	/// </summary>
	public string minage = "21";
	public string maxage = "25";

	public static void Open(FBLogin fbLogin)
	{
		GameObject obj = Instantiate(Resources.Load<GameObject>("FbAgeGroupSelecter"));
		var selecter = obj.GetComponent<FBAgeGroupSelecter>();

		selecter.fblogin = fbLogin;

		obj.SetActive(true);
	}


	public void OnAgeGroupChanged(AgeGroupItem1 item)
    {
        // lastSelected must already point to an Image. Tapping the highlighted item again changes
        // nothing.
        if (item.gameObject != lastSelected.gameObject)
        {
            item.gameObject.GetComponent<Image>().color = selectionColor;
            lastSelected.color = normalColor;
            lastSelected = item.gameObject.GetComponent<Image>();
			minage = item.minAge.ToString();
			maxage = item.maxAge.ToString();
        }
    }


    public void OnCloseAgeSelecter()
    {
		fblogin.OnGetAgeGroup(minage, maxage);

		Destroy(gameObject);
    }
}
