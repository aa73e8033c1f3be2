using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TimerClock : MyUtils {
    int seconds1;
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
        timeFraction = 1 / totalTime;
        isGameOver = false;
        StartCoroutine(TimerEnum());

    }

    IEnumerator TimerEnum()
    {
        while (time < totalTime && !isGameOver)
        {

            time += Time.deltaTime;
            int tmm = Mathf.RoundToInt(time);
            if (tmm != seconds1)
            {
                seconds1 = tmm;
                string strtmp = seconds1 < 10 ? "0" + seconds1 : seconds1.ToString();
                Txt(timetxt).text = Translater.TransLate(3)+" : " +strtmp;
            }
            timerNiddle.localEulerAngles = new Vector3(0, 180, 360 * (timeFraction * time));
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
