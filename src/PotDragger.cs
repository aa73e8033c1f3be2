/*
 * Drags a pot sideways along the grid columns and snaps it to the nearest column on release. Two
 * releases within half a second disable its collider and raise OnDoubleClicked. Column positions
 * come from potxposition, so input is ignored until the grid exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PotDragger : Dragger
{
    public Action OnDoubleClicked;

    float yPos;
    Vector3 offset;
    Vector3 screenpos;

    public int clickCounter;
    public int positionIndex;

    public List<Transform> allPots;

    private void Awake()
    {
        yPos = transform.position.y;

        Vector3 pos = transform.position;

        // If the grid already exists, the pot starts over the first column; otherwise x stays as
        // placed.
        if (coinCreater.isCoinsCreated)
        {
            pos.x = coinCreater.potxposition[0];
        }

        transform.position = pos;
    }

    // Update is called once per frame
    void Update()
    {
        if (coinCreater.isCoinsCreated)
        {
            MobileEvents();
        }
    }

    protected override void MDown()
    {
        Vector3 mousevector = Input.mousePosition;
        screenpos = cam.WorldToScreenPoint(transform.position);
        // Stores the grab offset so the pot does not jump to the finger.
        offset = transform.position - cam.ScreenToWorldPoint(new Vector3(mousevector.x, mousevector.y, screenpos.z));
    }

    protected override void MUp()
    {
        List<float> botdist = new List<float>();

        float x = transform.position.x;

        for (int i = 0; i < 5; i++)
        {
            botdist.Add(Mathf.Abs(x - coinCreater.potxposition[i]));

        }

        // Nearest column: x = 1.2 with columns at 0, 2, 4 gives distances 1.2, 0.8, 2.8, so index
        // 1. Ties go to the lower index.
        int index = botdist.IndexOf(Mathf.Min(botdist.ToArray()));

        x = coinCreater.potxposition[index];

        Vector3 pos = transform.position;

        pos.x = x;

        transform.position = pos;

        clickCounter++;
        positionIndex = index;
        if (clickCounter == 2)
        {
            GetComponent<Collider>().enabled = false;
            if (OnDoubleClicked != null)
            {
                OnDoubleClicked.Invoke();
            }
        }

        // Each release starts its own reset, and the first release's timer clears the count, so
        // the second release must come within 0.5 s of the first.
        StartCoroutine(ClickCounterToZero());
    }

    protected override void MDrag()
    {
        Vector3 mousevector = Input.mousePosition;
        Vector3 newpos = cam.ScreenToWorldPoint(new Vector3(mousevector.x, mousevector.y, screenpos.z)) + offset;

        // y stays at the height read in Awake; x is clamped between the first and fifth columns.
        newpos.y = yPos;

        if (newpos.x < coinCreater.potxposition[0])
        {
            newpos.x = coinCreater.potxposition[0];
        }
        else if (newpos.x > coinCreater.potxposition[4])
        {
            newpos.x = coinCreater.potxposition[4];
        }


        transform.position = newpos;
    }

    IEnumerator ClickCounterToZero()
    {
        yield return new WaitForSeconds(.5f);

        clickCounter = 0;
    }

    public void SetAllPotsToPositions()
    {
    }
}
