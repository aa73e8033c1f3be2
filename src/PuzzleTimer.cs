/*
 * Shows the elapsed seconds on each tick and turns the clock hand 6 degrees per second, one full
 * turn per minute.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleTimer : StopWatch
{
    [SerializeField]
    Text timerText;

    [SerializeField]
    Transform clockNiddle;

    public override void OnEveryCountdown(float elapsedTime)
    {
        timerText.text = Translater.TransLate(3) + " : " + Mathf.Round(elapsedTime) + " Sec";
        clockNiddle.localRotation = Quaternion.Euler(0, 0, -elapsedTime * 6);
    }
}
