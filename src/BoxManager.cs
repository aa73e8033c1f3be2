/*
 * Builds an 8-by-5 grid of cloned boxes under this transform at Start, spaced BOX_WH apart from
 * the template's position, with each cell a hole on a coin flip. Only the first hole in row-major
 * order receives the ball and its hasBall flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxManager : Singleton<BoxManager>
{
    //initialising boxes in heirarchy
    [SerializeField]
    GameObject boxGO;
    [SerializeField]
    GameObject ballGO;
    [SerializeField]
    private float BOX_WH = 1.1f;

    BoxGrid bGrid;
    List<BoxGrid> boxGridList = new List<BoxGrid>();

    void CreateLevel()
    {
        bool once = true;
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                bGrid = new BoxGrid();
                boxGridList.Add(bGrid);

                bool isHole = Random.value < 0.5f;
                if (isHole)
                {
                    if (once)
                    {
                        ballGO.transform.localPosition = new Vector2(boxGO.transform.localPosition.x + j * BOX_WH, boxGO.transform.localPosition.y - i * BOX_WH);
                        once = false;
                        bGrid.hasBall = true;
                    }
                }
                else
                {
                    bGrid.isEmpty = false;
                    GameObject clone = Instantiate(boxGO, transform);

                    clone.transform.localPosition = new Vector2(boxGO.transform.localPosition.x + j * BOX_WH, boxGO.transform.localPosition.y - i * BOX_WH);
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        CreateLevel();
    }

    /// <summary>
    /// Maps a position to a row and a column with a half-cell offset and logs both. It returns only
    /// col + 0.5; the row appears only in the log. Example: with BOX_WH 1.1, xPos 2.0 gives col 1
    /// and returns 1.5.
    /// </summary>
    public float getXMin(float xPos,float yPos)
    {
        int rowNow = (int) -Mathf.Ceil((yPos + (BOX_WH * 0.5f)) / (BOX_WH));

        int col =(int) Mathf.Floor((xPos - BOX_WH * 0.5f) / (BOX_WH));
        Debug.Log("xPos:" + xPos + " col:" + col + "   yPos:" + yPos + " rowNow:" + rowNow);

        return col + 0.5f;
    }


}
