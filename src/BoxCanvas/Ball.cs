/*
 * After each frame's movement, keeps the shared grid's hasBall flags in step with the ball: it
 * clears the cell it marked last frame and marks the cell under its current local position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BoxCanvas
{
    public class Ball : MonoBehaviour
    {
        public int rowNo, clmNo;

        List<BoxGrid> boxGridList;
        int boxGridIndex;

        private void Awake()
        {
            boxGridList = Singleton<BoxManager>.Instance.boxGridList;
        }

        private void LateUpdate()
        {
            if (boxGridIndex < boxGridList.Count)
            {
                boxGridList[boxGridIndex].hasBall = false;
            }
            // Uses the same mapping as Box: y -150 gives row 1 and x 300 gives column 2, so the
            // index is 7.
            rowNo = (int)(-Mathf.Ceil(transform.localPosition.y / Box.BOX_WH));
            clmNo = (int)Mathf.Floor(transform.localPosition.x / Box.BOX_WH);
            boxGridIndex = (rowNo * Box.COLUMN_TOTAL) + clmNo;
            if (boxGridIndex < boxGridList.Count)
            {
                boxGridList[boxGridIndex].hasBall = true;
            }
           
        }
    }
}
