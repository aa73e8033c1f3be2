/*
 * Drives a clock: StartTimer resets state and starts a coroutine that adds frame time each frame,
 * rewrites a label when the rounded second changes, and turns a needle one full circle over the
 * total time. The static TimeUpCallback fires only if time runs out before StopTimer sets
 * isGameOver.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TimerClock : MyUtils {
    int shownSeconds;
    public static System.Action TimeUpCallback;
    [SerializeField]
    Transform timerNiddle;
    public GameObject timetxt;
    public float time, totalTime;
    float timeFraction, angleToMove;
    public bool isGameOver;
    public static TimerClock T(GameObject g)
    {
        return g.GetComponent<TimerClock>();
    }
    void Start () {
		
	}

    public void StartTimer(float tm)
    {
        time = 0;
        totalTime = tm;
        angleToMove = 360 / totalTime;
        // The needle angle is 360 * time / totalTime; with totalTime 30, at 15 seconds it points
        // at 180.
        timeFraction = 1 / totalTime;
        isGameOver = false;
        StartCoroutine(TimerEnum());

    }

    IEnumerator TimerEnum()
    {
        while (time < totalTime && !isGameOver)
        {

            time += Time.deltaTime;
            int seconds = Mathf.RoundToInt(time);
            if (seconds != shownSeconds)
            {
                shownSeconds = seconds;
                // Pads single digits, so 7 shows as "07".
                string secondsText = shownSeconds < 10 ? "0" + shownSeconds : shownSeconds.ToString();
                Txt(timetxt).text = Translater.TransLate(3)+" : " +secondsText;
            }
            timerNiddle.localEulerAngles = new Vector3(0, 180, 360 * (timeFraction * time));
            // Clamps the last frame's overshoot so the needle ends exactly at a full turn.
            if (time >= totalTime)
            {
                time = totalTime;
                timerNiddle.localEulerAngles = new Vector3(0, 180, 360 * (timeFraction * time));
            }
            yield return null;

        }
        if (!isGameOver && TimeUpCallback != null)
        {

            TimeUpCallback();
        }
    }

    public void StopTimer()
    {
        isGameOver = true;
    }
}
