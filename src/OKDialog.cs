/*
 * Holds the scene objects of one OK message box and is serialized as part of Dialogs. ShoMessage
 * fills in the text and shows the box, and can store an action to run. CloseMessage is wired to
 * the OK button by Init; it runs that action once and hides the box.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


[Serializable]
public class OKDialog{

	[SerializeField]
	GameObject canvas;
	[SerializeField]
	GameObject okbtn;
	[SerializeField]
    GameObject dialogobj;
    [SerializeField]
    GameObject messageholder;

	public Action OnOKCallback;

	/// <summary>
	/// Each call adds another listener, so it should run once per dialog.
	/// </summary>
	public void Init()
	{
		GetBtn(okbtn).onClick.AddListener(() => {
			CloseMessage();
        });
	}


    public void ShoMessage(string msg)
    {
		// Dropping any earlier callback keeps a plain message from running an action left over
		// from a previous dialog.
		if(OnOKCallback!=null)
		{
			OnOKCallback = null;
		}
		Txt(messageholder).text = msg;
        dialogobj.SetActive(true);
        canvas.SetActive(true);
    }

	public void ShoMessage(string msg, Action callback)
	{
		// A new message replaces any action still pending from a dialog that was not closed.
		OnOKCallback = callback;
		Txt(messageholder).text = msg;
		dialogobj.SetActive(true);
		canvas.SetActive(true);
	}

    public void CloseMessage()
    {
		if(OnOKCallback!=null)
		{
			// The action is cleared after it runs, so a second close does nothing extra.
			OnOKCallback();
			OnOKCallback = null;
		}

        canvas.SetActive(false);
        dialogobj.SetActive(false);
    }
      


    protected Button GetBtn(GameObject g)
    {
        return g.GetComponent<Button>();
    }


    protected Text Txt(GameObject g)
    {
        return g.GetComponent<Text>();
    }
}
