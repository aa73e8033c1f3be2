/*
 * Side indicator that waits for a double tap, then slides the object owning potCollider
 * horizontally under itself and reports potIndex through OnDoubleClick. The static potlist gathers
 * every SidePot object, so one choice can switch off all their colliders at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SidePot : Dragger
{
    public static List<GameObject> potlist;

    public Action<int> OnDoubleClick;

    public int clickCounter;

    public int potIndex;

    public BoxCollider potCollider;
    public static Vector3 potPos;

    public Text potsumtxt;

    private void Awake()
    {
        if (potlist == null)
        {
            potlist = new List<GameObject>();
        }

        // The list is static: all instances share it, and it is kept across scene loads. Destroyed
        // entries compare equal to null in Unity, which MUp skips.
        if (!potlist.Contains(gameObject))
        {
            potlist.Add(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<Collider>().enabled && coinCreater.isCoinsCreated)
        {
            MobileEvents();
        }
    }

    protected override void MUp()
    {
        if (coinCreater.isCoinsCreated)
        {
            clickCounter++;

            // A second release within 0.5 s of the first locks every registered pot, so no other
            // choice can be made.
            if (clickCounter == 2)
            {
                potCollider.enabled = false;

                if (potlist != null && potlist.Count > 0)
                {
                    for (int i = 0; i < potlist.Count; i++)
                    {
                        if (potlist[i] != null)
                        {
                            potlist[i].GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                }

                StartCoroutine(MovePotTowardSide());
            }

            StartCoroutine(ClickCounterToZero());
        }
    }

    IEnumerator MovePotTowardSide()
    {
        // potPos is shared, so it holds the position of the last indicator chosen.
        potPos = transform.position;

        GameObject pot = potCollider.gameObject;

        Vector3 dest = pot.transform.position;

        dest.x = transform.position.x;

        while (pot.transform.position != dest)
        {
            // Moves only along x at 10 units per second; the callback runs after arrival.
            pot.transform.position = Vector3.MoveTowards(pot.transform.position, dest, Time.deltaTime * 10);

            yield return null;
        }

        if (OnDoubleClick != null)
        {
            OnDoubleClick.Invoke(potIndex);
        }
    }

    IEnumerator ClickCounterToZero()
    {
        yield return new WaitForSeconds(.5f);

        clickCounter = 0;
    }
}
