/*
 * Snaps a scroll column so that the item nearest the selection area ends up centred once scrolling
 * slows. LateUpdate works as a small state machine. While moving, once vertical speed falls below
 * 10 it zeroes velocity, finds the closest CallenderItemSelection and stores the content position
 * that centres it. While stopped, new velocity starts it moving again, and otherwise the content
 * is held at the stored position. SelectItemsAtStart, which SetAgain also runs, nudges the content
 * after 0.1 s so that items see a move and a snap is worked out again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class SlowDownScroller : MonoBehaviour {

    [SerializeField]
    bool isChanged;
    [SerializeField]
    Transform selectionArea;
    [SerializeField]
    Transform contentPannel;
    [SerializeField]
    ScrollRect scroller;
    Vector3 centerpos;
    bool isStopped = true;
    void Start () {
        StartCoroutine(SelectItemsAtStart());
    }

    IEnumerator SelectItemsAtStart()
    {
        yield return new WaitForSeconds(0.1f);
        Vector3 forcepos = contentPannel.position;
        // A tiny move is enough for items to see a changed position and recheck their selection.
        forcepos.y += 0.0001f;
        isStopped = false;
        contentPannel.position = forcepos;
    }

    public void SetAgain()
    {
        StartCoroutine(SelectItemsAtStart());
    }

	void LateUpdate ()
    {
        if (scroller != null)
        {
            if (!isStopped)
            {
                if (Mathf.Abs(scroller.velocity.y) < 10.0f && !isStopped)
                {
                    /// Scroller speed is less than 10 and it has stopped scrolling
                    /// define our target and slow down the scroller
                    /// set isChanged = true when slow down complete to eval target position
                    scroller.velocity = Vector2.zero;
                    isStopped = true;
                    var elements = new List<CallenderItemSelection>(contentPannel.GetComponentsInChildren<CallenderItemSelection>());
                    // Keyed by distance; on equal distances the first element found is kept, so
                    // ties go to the earlier child.
                    Dictionary<float, CallenderItemSelection> distanceDict = new Dictionary<float, CallenderItemSelection>();
                    float[] yDistances = new float[elements.Count];
                    for (int i = 0; i < elements.Count; i++)
                    {
                        float modulusDistance = Mathf.Abs(selectionArea.transform.position.y - elements[i].transform.position.y);
                        yDistances[i] = modulusDistance;
                        if (!distanceDict.ContainsKey(modulusDistance))
                            distanceDict.Add(modulusDistance, elements[i]);
                    }
                    // With no items Mathf.Min returns 0, which is not a key, so no target is set.
                    float minimumModulus = Mathf.Min(yDistances);
                    if (distanceDict.ContainsKey(minimumModulus))
                    {
                        centerpos = selectionArea.position;
                        // Adding the item's offset gives the content y that puts that item on the
                        // selection area; for example, an area at 100 and an offset of 40 give
                        // 140.
                        centerpos.y += distanceDict[minimumModulus].yOffset;
                        isChanged = true;
                    }
                }
            }
            else if(Mathf.Abs(scroller.velocity.y) != 0)
            {
                isStopped = false;
            }
            else if(isChanged)
            {
                // Reapplied every frame while idle, so the snapped position holds.
                Vector3 currpos = contentPannel.position;
                currpos.y = centerpos.y;
                contentPannel.position = currpos;
            }
            
        }
    }
}
