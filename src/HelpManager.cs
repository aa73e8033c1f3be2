/*
 * Shows the easy help screen for EASY mode and the other help screen for any other mode.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour
{

    [SerializeField]
    GameObject HelpScreenEasy;
    [SerializeField]
    GameObject HelpScreenBrain;

    void Start()
    {
        if (HOME.selectedGameMode == GAMEMODE.EASY)
        {
            HelpScreenEasy.SetActive(true);
        }
        else
            HelpScreenBrain.SetActive(true);
    }
}
