/*
 * Runs one round's scoring and timing. BoxManager calls setRandomPointvalue after building a
 * level, which deals the values and starts the countdown. The round ends when a Points target
 * reports a hit through addPoints or when StopWatch raises timeUp. Both paths reach puzzleResult,
 * which shows the result panel, stops the timer and sends the score with the elapsed seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointsManager : Singleton<PointsManager>
{
    int points;

    [SerializeField]
    Text pointsTxt;
    [SerializeField]
    Text timerTxt;
    [SerializeField]
    PuzzleTimer pTimer;
    [SerializeField]
    GameObject boxTop;
    [SerializeField]
    GameObject resetButton;


    [SerializeField]
    Points[] allPoints;

    [SerializeField]
    Text gameOverHeaderTxt;
    [SerializeField]
    Text gameOverMessageTxt;
    [SerializeField]
    GameObject gameDonePannel;

    void Awake()
    {
        // The event is static, so OnDestroy must remove this handler or the destroyed manager
        // would still be called.
        StopWatch.timeUp += StopWatch_timeUp;
    }

    void OnDestroy()
    {
        StopWatch.timeUp -= StopWatch_timeUp;
    }

    /// <summary>
    /// The target's value becomes the round's points, and a value of 0 counts as a loss.
    /// </summary>
    public void addPoints(int value)
    {
        points = value;
        puzzleResult(value > 0);
    }


    void startTimer()
    {
        pTimer.StartCountDown(BallPuzzleConstants.PUZZLE_TIME);
    }

    void stopTimer()
    {
        pTimer.Stop();
    }

    void StopWatch_timeUp()
    {
        puzzleResult(false);
    }

    void setPointText()
    {
        pointsTxt.text = points + string.Empty;
        pointsTxt.transform.parent.gameObject.SetActive(true);
        resetButton.SetActive(false);
    }

    /// <summary>
    /// Deals 0, 5, 10, 50 and 100 to the first five targets in random order by drawing digits from
    /// a shrinking string, so each value is used exactly once.
    /// </summary>
    public void setRandomPointvalue()
    {

        string values = "01234";
        int[] sequence = { 0, 5, 10, 50, 100 };
        for (int i = 0; i<5; i++)
        {
            int randomIndex = Random.Range(0, values.Length);
            int sequenceIndex = int.Parse(values[randomIndex] + string.Empty);
            values = values.Remove(randomIndex, 1);

            allPoints[i].PointsValue = sequence[sequenceIndex];
        }
        pointsTxt.transform.parent.gameObject.SetActive(false);
        resetButton.SetActive(true);
        boxTop.SetActive(false);
        startTimer();
    }

    //game result with win status and time for completion
    void puzzleResult(bool hasWon)
    {
        if (hasWon)
        {
            gameOverHeaderTxt.text = Translater.TransLate(7);
            gameOverMessageTxt.text = Translater.TransLate(9) + " " + Mathf.RoundToInt(pTimer.elapsedTime) + " "+Translater.TransLate(10);

            gameDonePannel.SetActive(true);

        }
        else
        {
            gameOverHeaderTxt.text = "Oops!";
            gameOverMessageTxt.text = Translater.TransLate(11) + "\n" + Translater.TransLate(12);
            gameDonePannel.SetActive(true);
            // A loss, including a timeout, scores zero.
            points = 0;
        }
        boxTop.SetActive(true);
        setPointText();
        stopTimer();

        ScoreSender.SendScore(points, Mathf.RoundToInt(pTimer.elapsedTime), 0, hasWon);
    }


}
