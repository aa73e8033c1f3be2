/*
 * Counts up from zero in a coroutine and calls the overridable OnEveryCountdown on each tick. It
 * raises the static timeUp event once the elapsed time passes the duration; Stop ends the loop
 * without raising it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StopWatch : MonoBehaviour
{
    bool isPlaying;
    float _elapsedTime;

    //to run countdown for given time duration
    public void StartCountDown(float duration)
    {
        // Restarting cancels any running countdown, so only one loop updates the elapsed time.
        StopAllCoroutines();
        isPlaying = true;
        StartCoroutine(countdown(duration));

    }

    public void Stop()
    {
        isPlaying = false;
    }

    public float elapsedTime {
        get
        {
            return _elapsedTime;
        }   
    }

    public virtual void OnEveryCountdown(float elapsedTime)
    {

    } 

    IEnumerator countdown(float duration)
    {
        _elapsedTime = 0;
        float startTime = Time.time;
        while (isPlaying && _elapsedTime <= duration)
        {
            _elapsedTime = Time.time - startTime;
            OnEveryCountdown(_elapsedTime);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        // Only an overrun fires the event: after a Stop, elapsed stays at or below the duration.
        if (StopWatch.timeUp != null && _elapsedTime > duration)
        {
            Debug.Log("time up");
            StopWatch.timeUp();
        }
     }


    //delagate to know exact time up of countdown
    public static event timeUpAction timeUp;

   
}
