/*
 * Shows every Unity log message with its stack trace in an on-screen text area, which appears on
 * the first message. The Clear button along the bottom hides it and empties the text until the
 * next log.
 */
using UnityEngine;

public class DEBUGS : MonoBehaviour {
    [SerializeField]
    private bool logOn;
    private string logmsg = string.Empty;

	void Awake () {
        Application.logMessageReceived += Logs;
	}

    void OnDestroy () {
        Application.logMessageReceived -= Logs;
    }

    void Logs(string logString, string stackTrace, LogType type)
    {
        if(logmsg != string.Empty)
            logmsg += "\n" + logString + "\n" + stackTrace;
        else
            logmsg += logString + "\n" + stackTrace;

        logOn = true;
    }

    void OnGUI()
    {
        if (logOn)
        {
            if (GUI.Button(new Rect(0, Screen.height - 50, Screen.width, 50), "Clear"))
            {
                logOn = false;
                logmsg = string.Empty;
            }
            // TextArea returns the text as edited, so typing in the area changes the stored log.
            logmsg = GUI.TextArea(new Rect(0, Screen.height - 50 - 400, Screen.width, 400), logmsg);
        }
    }
}
