/*
 * A scoring target that shows its value. When an object tagged Ball hits it, it hides the ball,
 * reports the value to PointsManager and shows the craker object for half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Points : MonoBehaviour
{

    [SerializeField]
    Text pointText;
    [SerializeField]
    int pointsValue;
    [SerializeField]
    GameObject craker;

    public int PointsValue
    {
        get
        {
            return pointsValue;
        }
        set
        {
            pointsValue = value;
            // Setting the value also refreshes the label.
            pointText.text = value + string.Empty;
        }
    }

    void OnCollisionEnter2D(Collision2D coll) 
    {
        if (coll.gameObject.CompareTag("Ball"))
        {
            coll.gameObject.SetActive(false);
            Singleton<PointsManager>.Instance.addPoints(pointsValue);
            craker.SetActive(true);
            Invoke("crakerOff", 0.5f);
        }
    }

    void crakerOff()
    {
        craker.SetActive(false);
    }


}
