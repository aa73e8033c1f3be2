/*
 * Shows a single OK message box. It reuses a Dialogs object already in the scene, or creates one
 * from the DIALOGS resource prefab. Init wires the OK button only on a freshly created instance.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;

public class Dialogs : MyUtils
{	
	public OKDialog okdialog;

	/// <summary>
	/// Searches the scene on every access, so it returns null until a Dialogs object exists.
	/// </summary>
	public static Dialogs T{
		get{
			return Dialogs.FindObjectOfType<Dialogs>();
		}
	}

	public static Dialogs Instance()
	{
        GameObject g = Instantiate(Resources.Load<GameObject>("DIALOGS"));
		return g.GetComponent<Dialogs>();
	}


    public static void ShowOKDialog(string msg)
    {
        if(T!=null)
        {
			T.okdialog.ShoMessage(msg);
        }else{
			// A new instance needs Init so that its OK button closes the dialog.
			Dialogs dialogs = Instance();
			dialogs.okdialog.Init();
			dialogs.okdialog.ShoMessage(msg);
        }
    }

	public static void ShowOKDialog(string msg, Action callback)
	{
		if(T!=null)
		{
			T.okdialog.ShoMessage(msg, callback);
		}else{
			Dialogs dialogs = Instance();
			dialogs.okdialog.Init();
			dialogs.okdialog.ShoMessage(msg, callback);
		}
	}
}
