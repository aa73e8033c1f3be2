/*
 * Polls a request to a public site and sets isAvailable according to whether it finished without
 * error, then lowers isChecking. It waits 2.5 seconds and starts the next check, and its object
 * survives scene loads.
 */
using UnityEngine;
using System.Collections;

public class ConnectionChecker : MonoBehaviour {


    public static bool isAvailable = false;
    public static bool isChecking = false;

	void Awake ()
    {
        DontDestroyOnLoad(this.gameObject);
        isChecking = true;
        StartCoroutine(CheckConnection());
	}
	IEnumerator CheckConnection()
    {
        WWW w = new WWW("https://www.google.com");
        yield return w;

        if (string.IsNullOrEmpty(w.error))
        {
            isAvailable = true;
        }
        else
        {
            isAvailable = false;
        }
        isChecking = false;
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(CheckConnection());
    }
}
