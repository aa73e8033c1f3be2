using UnityEngine;
using UnityEngine.UI;

public class FBAgeGroupSelecter : MonoBehaviour
{
	public FBLogin fblogin;
	public Image lastSelected;
	public Color normalColor;
	public Color selectionColor;
	public string minage = "21";
	public string maxage = "25";

	public FBAgeGroupSelecter()
	{
	}

	public static void Open(FBLogin tmpfb)
	{
		GameObject obj = Instantiate(Resources.Load<GameObject>("FbAgeGroupSelecter"));
		var single = obj.GetComponent<FBAgeGroupSelecter>();

		single.fblogin = tmpfb;

		obj.SetActive(true);
	}


	public void OnAgeGroupChanged(AgeGroupItem1 item)
    {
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
