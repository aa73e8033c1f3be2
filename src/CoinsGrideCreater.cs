/*
 * Builds a rows-by-cols grid of cell objects sized to fit the camera view at depth gridDistance,
 * then places sum indicators under the columns and beside the rows. CreateGride must run first: it
 * fills potxposition, rightSideColumPositions and cellSize, which both indicator builders read,
 * and it sets isCoinsCreated, which PotDragger and SidePot check before handling input. Bottom
 * indicators take positions 0 to 4 and side indicators 5 to 9, the same order IndicateRightWrong
 * uses when it joins the two lists.
 */
using System.Collections.Generic;
using UnityEngine;
using System;



public class CoinsGrideCreater : MyUtils
{
    public GameObject sumIndicaterpref;

    [SerializeField]
    Camera cam;

    [SerializeField]
    GameObject cellPref;

    public List<GameObject> bottomSums;  //from left to right
    public List<GameObject> sideSums; //from top to bottom

    [SerializeField]
    GameObject draggerPot;

    /// <summary>
    /// Centre x of each grid column, written by CreateGride. The array is never allocated here, so
    /// it must already hold at least cols entries; the indicator and pot code reads entries 0 to 4.
    /// </summary>
    public float[] potxposition;

    public List<Vector3> rightSideColumPositions;

    public float potYpos;

    [SerializeField]
    float gridDistance;

    [SerializeField]
    float leftPadding;


    [SerializeField]
    float rightPadding;

    [SerializeField]
    float rightPadding2;

    [SerializeField]
    float topPadding;

    [SerializeField]
    float bottomPadding;

    /// <summary>
    /// Gap between cells: world units when useRealValue is set, otherwise a percentage of the board
    /// side shared among the cols - 1 or rows - 1 gaps.
    /// </summary>
    [SerializeField]
    Vector2 space;

    [SerializeField]
    bool useFixedSizeCoin;

    [SerializeField]
    Vector2 coinFixedSize;

    Vector2 cellGap;
    public float rightSideSpace;

    [SerializeField]
    int cols = 5;

    [SerializeField]
    int rows = 5;

    [SerializeField]
    bool useRealValue = true;

    Vector2 cellSize;

    public List<GameObject> coins;

    public bool isCoinsCreated;


    /// <summary>
    /// gridCoins must be at least rows by cols, or the store throws IndexOutOfRangeException. coins
    /// is appended to and never cleared, so each call adds rows * cols entries.
    /// </summary>
    public void CreateGride(ref List<Sprite> images, ref GameObject[,] gridCoins)
    {

        float boardWidth = Vector3.Distance(left, right) - (leftPadding + rightPadding);
        float boardheight = Vector3.Distance(top, bottom) - (topPadding + bottomPadding);

        float width = 0;
        float height = 0;

        float cellHeight = 0;
        float cellWidth = 0;

        if (!useFixedSizeCoin)
        {

            if (boardWidth < boardheight)
            {
                width = boardWidth;
                height = boardWidth;
            }
            else
            {
                width = boardheight;
                height = boardheight;
            }

            if (useRealValue)
            {
                cellGap = space;
                // Example: side 10, 5 columns, gap 0.5 gives (10 - 0.5 * 4) / 5 = 1.6; the smaller
                // of the column fit and the row fit becomes a square cell.
                float x = (width - cellGap.x * (cols - 1)) / cols;
                float y = (height - (cellGap.y * (rows - 1))) / rows;
                if (x < y)
                {
                    cellWidth = x;
                    cellHeight = x;
                }
                else
                {
                    cellWidth = y;
                    cellHeight = y;
                }
            }
            else
            {
                // Percentage mode: space.x = 10 on a side of 10 with 5 columns gives a gap of 10 *
                // 0.1 / 4 = 0.25 and a cell of (10 - 1) / 5 = 1.8. cols and rows must exceed 1,
                // since the gap divides by cols - 1 and rows - 1.
                cellGap.x = (width * (space.x * .01f)) / (cols - 1);
                float x = (width - cellGap.x * (cols - 1)) / cols;

                cellGap.y = (height * (space.y * .01f)) / (rows - 1);
                float y = (height - (cellGap.y * (rows - 1))) / rows;


                if (x < y)
                {
                    cellWidth = x;
                    cellHeight = x;
                }
                else
                {
                    cellWidth = y;
                    cellHeight = y;
                }
            }
        }
        else
        {
            width = boardWidth;
            height = boardheight;
            cellHeight = coinFixedSize.y;
            cellWidth = coinFixedSize.x;

            // Leftover width is spread over the gaps: width 12, cell 2 and 5 columns give (12 -
            // 10) / 4 = 0.5. If the cells exceed the board, the gap goes negative and the cells
            // overlap.
            cellGap.x = (width - cellWidth * cols) / (cols - 1);
            cellGap.y = (height - (cellHeight * rows)) / (rows - 1);
        }

        cellSize = new Vector2(cellWidth, cellHeight);

        Vector3 topLeftCorner = topLeft;

        rightSideColumPositions = new List<Vector3>();


        for (int row = 0; row < rows; row++)
        {
            for (int column = 0; column < cols; column++)
            {

                GameObject go = Instantiate(cellPref);
                coins.Add(go);

                // Row-major index, so row 1, column 2 of a 5-column grid is named _7.
                go.name = "_" + ((cols * row) + column);

                // Cell centre: start after leftPadding plus half a cell, then step one cell plus
                // one gap per column.
                float x = topLeftCorner.x + (leftPadding + (cellWidth / 2)) + (column * cellWidth) + (column * cellGap.x);

                potxposition[column] = x;

                // Unlike x, y gets no half-cell offset, so topPadding is measured to the centre of
                // the first row.
                float y = (top.y - topPadding) - (row * cellHeight) - (row * cellGap.y);

                go.transform.position = new Vector3(x, y, -10);
                go.transform.localScale = new Vector3(cellWidth, cellHeight, .05f);
                go.transform.SetParent(this.transform);
                go.SetActive(true);

                gridCoins[row, column] = go;

            }

            // The side slot sits one cell width plus rightPadding2 in from the view's right edge,
            // at that row's y.
            float sideX = topRight.x - cellWidth - rightPadding2;

            float sideY = (top.y - topPadding) - (row * cellHeight) - (row * cellGap.y);

            rightSideColumPositions.Add(new Vector3(sideX, sideY, -10));
        }

        isCoinsCreated = true;
    }



    public void CreateBottomSumIndicaters(List<int> sums)
    {
        bottomSums = new List<GameObject>();

        // Always five indicators, so sums and potxposition need at least five entries.
        for (int i = 0; i < 5; i++)
        {
            GameObject go = Instantiate(sumIndicaterpref);

            go.transform.position = new Vector3(potxposition[i], draggerPot.transform.position.y, -10);
            go.transform.localScale = new Vector3(cellSize.x, cellSize.y, .05f);
            go.transform.SetParent(this.transform);

            bottomSums.Add(go);

            go.GetComponent<SidePot>().potsumtxt.text = sums[i].ToString();

            // Bottom indicators take no input; only side indicators get a live collider.
            collider(go).enabled = false;

            go.SetActive(true);
        }
    }

    public void CreateSideSumIndicaters(Action<int> callback, List<int> sums)
    {
        sideSums = new List<GameObject>();

        for (int i = 0; i < 5; i++)
        {
            GameObject go = Instantiate(sumIndicaterpref);

            go.transform.position = rightSideColumPositions[i];
            go.transform.localScale = new Vector3(cellSize.x, cellSize.y, .05f);
            go.transform.SetParent(this.transform);

            sideSums.Add(go);

            // Numbered after the five bottom indicators, so the index matches the joined list in
            // IndicateRightWrong.
            go.GetComponent<SidePot>().potIndex = 5 + i;

            go.GetComponent<SidePot>().OnDoubleClick = callback;

            go.GetComponent<SidePot>().potsumtxt.text = sums[i].ToString();

            go.SetActive(true);

            go.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Shows every indicator's renderer and text and turns off all their colliders, so no further
    /// picks are taken.
    /// </summary>
    public void ShowPoints()
    {
        for (int i = 0; i < sideSums.Count; i++)
        {
            Renderer2D(sideSums[i]).enabled = true;
            sideSums[i].GetComponent<SidePot>().potsumtxt.enabled = true;
            collider(sideSums[i]).enabled = false;
        }

        for (int i = 0; i < bottomSums.Count; i++)
        {
            Renderer2D(bottomSums[i]).enabled = true;
            bottomSums[i].GetComponent<SidePot>().potsumtxt.enabled = true;
            collider(bottomSums[i]).enabled = false;
        }
    }

    public void IndicateRightWrong(int rightindex, int wrongindex)
    {
        // Bottom indicators come first (0 to 4), then side ones (5 to 9). bottomSums must not be
        // null, because the List copy constructor throws ArgumentNullException.
        List<GameObject> lst = new List<GameObject>(bottomSums);
        if (sideSums != null && sideSums.Count > 0)
        {
            lst.AddRange(sideSums);
        }

        // -1 means there is no choice to show. When both indices are equal, only green is applied,
        // so a correct pick is never painted red. Example: right 7, wrong 2 turns sideSums[2]
        // green and bottomSums[2] red.
        if (rightindex != wrongindex)
        {
            if (rightindex != -1)
            {
                Renderer2D(lst[rightindex]).color = Color.green;
            }

            if (wrongindex != -1)
            {
                Renderer2D(lst[wrongindex]).color = Color.red;
            }
        }
        else
        {
            if (rightindex != -1)
            {
                Renderer2D(lst[rightindex]).color = Color.green;
            }
        }
    }

    /// <summary>
    /// Edge points project viewport coordinates (0 to 1 on each axis) to world space at depth
    /// gridDistance, so they follow the camera.
    /// </summary>
    public Vector3 left
    {
        get
        {
            return cam.ViewportToWorldPoint(new Vector3(0, .5f, gridDistance));
        }
    }

    public Vector3 right
    {
        get
        {
            return cam.ViewportToWorldPoint(new Vector3(1, .5f, gridDistance));
        }
    }

    public Vector3 top
    {
        get
        {
            return cam.ViewportToWorldPoint(new Vector3(.5f, 1, gridDistance));
        }
    }

    public Vector3 bottom
    {
        get
        {
            return cam.ViewportToWorldPoint(new Vector3(.5f, 0, gridDistance));
        }
    }

    public Vector3 topLeft
    {
        get
        {
            return cam.ViewportToWorldPoint(new Vector3(0, 1, gridDistance));
        }
    }

    public Vector3 topRight
    {
        get
        {
            return cam.ViewportToWorldPoint(new Vector3(1, 1, gridDistance));
        }
    }

    public Vector3 bottomLeft
    {
        get
        {
            return cam.ViewportToWorldPoint(new Vector3(0, 0, gridDistance));
        }
    }

    public Vector3 bottomRight
    {
        get
        {
            return cam.ViewportToWorldPoint(new Vector3(1, 0, gridDistance));
        }
    }
}

public class GrideRow : MonoBehaviour
{
    public List<GameObject> rowItems;
}
