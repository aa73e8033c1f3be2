/*
 * A draggable tile that slides along one axis in a 7-by-5 grid of 110-unit cells, sharing
 * BoxManager's boxGridList. OnBeginDrag picks the axis from the first movement and computes how
 * far the tile may go. OnDrag moves it in capped steps inside that range. OnEndDrag snaps it to
 * the cell its position falls in and moves its occupied mark from the old cell to the new one. The
 * creator must set rowNo and clmNo before the first drag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BoxCanvas
{
    public class Box : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        /// <summary>
        /// Largest move allowed per drag event while a ball lies in the tile's path; OnBeginDrag
        /// raises the cap to 200 otherwise.
        /// </summary>
        private const int DELTA_LIMIT = 20;
        public const int ROW_TOTAL = 7, COLUMN_TOTAL = 5, BOX_WH = 110;
        /// <summary>
        /// Cell centres sit at x = 55 + column*110 and y = -55 - row*110, so columns span 55 to 495
        /// and rows span -55 to -715.
        /// </summary>
        public const float X_MIN = 55f, Y_MIN = -715f, X_MAX = 495f, Y_MAX = -55f;
        
        bool isHorizontal = false;
        float xDelta, yDelta;
        float xPos, yPos;
        BoxRange bRange = new BoxRange();

        [SerializeField]
        int deltaLimit = DELTA_LIMIT;

        public int rowNo, clmNo;
        List<BoxGrid> boxGridList;

        private void Awake()
        {
            boxGridList = Singleton<BoxManager>.Instance.boxGridList;
        }

        public void setImage(Sprite sprt)
        {
            GetComponent<Image>().sprite = sprt;
        }
 
        public void OnDrag(PointerEventData eventData)
        {
            if (isHorizontal)
            {
                xDelta = eventData.delta.x;
                if (Mathf.Abs(xDelta) > deltaLimit)
                {
                    // Keeps the sign and caps the size: a delta of -35 with a limit of 20 becomes
                    // -20.
                    xDelta = (deltaLimit * xDelta) / Mathf.Abs(xDelta);
                }
                xPos = transform.localPosition.x;
                // A step that would leave the range is dropped, not shortened, so the tile may
                // stop short of the limit until OnEndDrag snaps it.
                if (xPos + xDelta >= bRange.xMin && xPos + xDelta <= bRange.xMax)
                {
                    transform.Translate(xDelta, 0, 0);
                }
            
            }
            else
            {
                yDelta = eventData.delta.y;
                if (Mathf.Abs(yDelta) > deltaLimit)
                {
                    yDelta = (deltaLimit * yDelta) / Mathf.Abs(yDelta);
                }
                yPos = transform.localPosition.y;
                if (yPos + yDelta >= bRange.yMin && yPos + yDelta <= bRange.yMax)
                {
                    transform.Translate(0, yDelta, 0);
                }
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // The axis comes from the first drag delta, and a tie goes to vertical.
            isHorizontal = Mathf.Abs(eventData.delta.x) > Mathf.Abs(eventData.delta.y);
            bool ballInRange = setBoxRange(isHorizontal);
            if (ballInRange)
            {
                deltaLimit = DELTA_LIMIT;
            }
            else
            {
                deltaLimit = 200;
            }
        }

        //position example xPos [55,495] yPos[-55,-715]
        public void OnEndDrag(PointerEventData eventData)
        {
            // Frees the cell recorded at the last placement before the new cell is computed.
            boxGridList[(rowNo * COLUMN_TOTAL) + clmNo].isEmpty = true;

            // Example: local position (180, -160) gives row 1 and column 1, and the tile snaps to
            // (165, -165).
            rowNo = (int)(-Mathf.Ceil(transform.localPosition.y / BOX_WH));
            clmNo = (int)Mathf.Floor(transform.localPosition.x / BOX_WH);
            transform.localPosition = new Vector2(X_MIN + clmNo * BOX_WH, Y_MAX - rowNo * BOX_WH);

            boxGridList[(rowNo * COLUMN_TOTAL) + clmNo].isEmpty = false;
        }

        /// <summary>
        /// Scans outward from the tile's cell along the chosen axis across consecutive empty cells
        /// and stops at the first occupied one. The last reachable cell on each side becomes a
        /// position limit; with no empty neighbour, the limit is the tile's own cell. Once a ball
        /// cell has been seen on a side, each further step sets the limit one cell back toward the
        /// tile. Returns whether a ball was seen on either side.
        /// </summary>
        public bool setBoxRange(bool isHorizontal)
        {
            bool hasBall = false, ballInRange = false;
            int index;
            if (isHorizontal)
            {
                int col = clmNo;
                for (index = clmNo - 1; index >= 0; index--) //minLimit 0
                {
                    
                    int i = (rowNo * COLUMN_TOTAL) + index;
                    if (boxGridList[i].isEmpty)
                    {
                        if (boxGridList[i].hasBall)
                        {
                            hasBall = true;
                        }
                        // Example: the tile is at column 4, column 3 is empty and holds the ball,
                        // column 2 is empty and column 1 is occupied. col ends at 3, so xMin is
                        // 385.
                        col = hasBall ? index + 1 : index;
                    }
                    else
                    {
                        break;
                    }
                }
                bRange.xMin = X_MIN + (col) * BOX_WH;

                ballInRange = hasBall;
                col = clmNo; hasBall = false;
                for (index = clmNo + 1; index < COLUMN_TOTAL; index++)
                {
                    int i = (rowNo * COLUMN_TOTAL) + index;
                    if (boxGridList[i].isEmpty)
                    {
                        if (boxGridList[i].hasBall)
                        {
                            hasBall = true;
                        }
                        col = hasBall ? index - 1 : index;
                    }
                    else
                    {
                        break;
                    }
                }
                bRange.xMax = X_MIN + (col) * BOX_WH;

                ballInRange = ballInRange || hasBall;
            }
            else
            {
                int row = rowNo; hasBall = false;
                // Rows below the tile have larger indices and lower y, so this downward pass sets
                // yMin and the upward pass sets yMax.
                for (index = rowNo + 1; index < ROW_TOTAL; index++)   //maxlimit 7
                {
                    int i = (index * COLUMN_TOTAL) + clmNo;
                    if (boxGridList[i].isEmpty)
                    {
                        if (boxGridList[i].hasBall)
                        {
                            hasBall = true;
                        }
                        row = hasBall ? index - 1 : index;
                    }
                    else
                    {
                        break;
                    }
                }
               
                bRange.yMin = Y_MAX - (row) * BOX_WH;
                ballInRange = hasBall;
                row = rowNo; hasBall = false;
                for (index = rowNo - 1; index >= 0; index--)  //minLimit 0
                {
                    int i = (index * COLUMN_TOTAL) + clmNo;
                    if (boxGridList[i].isEmpty)
                    {
                        if (boxGridList[i].hasBall)
                        {
                            hasBall = true;
                        }
                        row = hasBall ? index + 1 : index;
                    }
                    else
                    {
                        break;
                    }
                }
                bRange.yMax = Y_MAX - (row) * BOX_WH;
                
                ballInRange = ballInRange || hasBall;
            }
            return ballInRange;
        }



    }
    [System.Serializable]
    public class BoxRange
    {
        public float xMin;
        public float xMax;
        public float yMin;
        public float yMax;
    }
}
