/*
 * Builds and resets the 7-by-5 box puzzle on a canvas and owns the boxGridList that Box and Ball
 * read through the singleton. CreateLevel fills each row from a pattern array: the first two rows
 * are random, with the ball in a middle column of row 0, and later rows get a random number of
 * gaps. In HARD mode (isBrainiac, set in OnEnable), boxes in rows 2 to 4 outside a random set
 * become fixed stones. Building ends by asking PointsManager to deal point values and start the
 * timer. TappedOnToPlay must run before ResetGame, because it creates the grid entries that
 * ResetGame reuses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace BoxCanvas
{
    public class BoxManager : Singleton<BoxManager>
    {
        [SerializeField]
        Transform boxContainer;

        [SerializeField]
        GameObject boxGO;

        [SerializeField]
        GameObject ballGO;

        [SerializeField]
        Sprite[] boxSprites;

        [Space]
        public bool isBrainiac;


        [SerializeField]
        Sprite stoneSprite;
        [Space]
        [SerializeField]
        GameObject boxTest;

        BoxGrid bGrid;
        /// <summary>
        /// Holds one entry per cell in row-major order, index = row*5 + column. Entries are added
        /// only when CreateLevel runs with firstTime true and are reset in place after that.
        /// </summary>
        public List<BoxGrid> boxGridList = new List<BoxGrid>(40);
        int currentIndex;

        int[] nonStoneBox;

        /// <summary>
        /// Row patterns reused in place each level: 1 places a box, 0 leaves a gap and 2 places the
        /// ball.
        /// </summary>
        int[] firstRowZero = { 1, 1, 1, 1, 1 };
        int[] secondRowZero = { 1, 1, 1, 1, 1 };
        int[] otherRowZero = { 1, 1, 1, 1, 1 };
        private void CreateLevel(bool firstTime)
        {
            boxGO.SetActive(true);
            //initialize  color images for randomization
            setRandomValuesForSprite();

            setRow1n2();

            if (isBrainiac)
            {
                setNonStoneBox();
            }
            for (int i = 0; i < Box.ROW_TOTAL; i++)
            {
                //to save number of zero in each row 
                int[] currentRowZeros;
                setRowZeroes(i, out currentRowZeros);

                for (int j = 0; j < Box.COLUMN_TOTAL; j++)
                {
                    if (firstTime)
                    {
                        bGrid = new BoxGrid();
                        boxGridList.Add(bGrid);
                    }
                    else
                    {
                        bGrid = boxGridList[(i * Box.COLUMN_TOTAL) + j];
                        bGrid.hasBall = false;
                        bGrid.isEmpty = true;
                    }


                    if (currentRowZeros[j] == 2)
                    {

                        ballGO.transform.localPosition = new Vector2(Box.X_MIN + j * Box.BOX_WH, Box.Y_MAX - i * Box.BOX_WH);
                        Ball ballObj = ballGO.GetComponent<Ball>();
                        ballObj.rowNo = i;
                        ballObj.clmNo = j;
                        bGrid.hasBall = true;
                        ballGO.SetActive(true);
                        continue;
                    }
                    if (currentRowZeros[j] == 0)
                    {
                        
                        continue;
                    }


                    bGrid.isEmpty = false;
                    GameObject clone = Instantiate(boxGO,boxContainer,true);
                    clone.transform.localPosition = new Vector2(Box.X_MIN + j * Box.BOX_WH, Box.Y_MAX - i * Box.BOX_WH);
                    Box box = clone.GetComponent<Box>();
                    box.rowNo = i;
                    box.clmNo = j;
                    box.setImage(boxSprites[getRandomIndexForSprite()]);
                    // A stone keeps its cell marked occupied but loses its Box component, so it
                    // shows the stone sprite and cannot be dragged.
                    if(isBrainiac && i > 1 && i < 5)
                    {
                        if (isStone((i*Box.COLUMN_TOTAL) + j))
                        {
                            box.setImage(stoneSprite);
                            Destroy(box);
                        }
                    }
                }
            }
            boxGO.SetActive(false);
            Singleton<PointsManager>.Instance.setRandomPointvalue();
        }
        public void TappedOnToPlay()
        {
            CreateLevel(true);
        }
        public void ResetGame()
        {
            
            for (int i = boxContainer.childCount; i > 0; i--)
            {
                Destroy(boxContainer.GetChild(i - 1).gameObject);
            }
            CreateLevel(false);
        }
        
        private void setRandomValuesForSprite()
        {
            currentIndex = Random.Range(0, boxSprites.Length);
        }
        private int getRandomIndexForSprite()
        {
            currentIndex++;
            return (currentIndex = currentIndex % boxSprites.Length);
        }
        private void setRowZeroes(int row, out int[] currentRowZeros)
        {
            if (row == 0)
            {
                currentRowZeros = firstRowZero;
                return;
            }
            if (row == 1)
            {
                currentRowZeros = secondRowZero;
               
                return;
            }
            // Integer Random.Range excludes the upper bound, so HARD rows get 1 or 2 gaps and
            // other modes get 2 to 4.
            int no_of_zero = isBrainiac ? Random.Range(1, 3) : Random.Range(2, 5);
            
            putZero(no_of_zero, otherRowZero);
            currentRowZeros = otherRowZero;
        }
        /// <summary>
        /// Places exactly no_of_zero gaps. While gaps remain, each column becomes a gap on a coin
        /// flip; once the remaining columns equal the gaps still owed, all of them become gaps.
        /// Example: with 3 gaps and both coins lost at columns 0 and 1, columns 2, 3 and 4 are
        /// forced to 0.
        /// </summary>
        private void putZero(int no_of_zero, int[] rowArr)
        {
            for (int i = 0; i < Box.COLUMN_TOTAL; i++)
            {
                if ((Box.COLUMN_TOTAL - (no_of_zero + i)) <= 0)
                {
                    rowArr[i] = 0;
                    continue;
                }
                if (no_of_zero > 0 && Random.value > 0.5f)
                {
                    no_of_zero--;
                    rowArr[i] = 0;
                    continue;
                }
                rowArr[i] = 1;
            }
        }
        /// <summary>
        /// Rows 0 and 1 get a coin flip per column. Then the ball goes into column 1, 2 or 3 of row
        /// 0, with a box forced directly beneath it.
        /// </summary>
        private void setRow1n2()
        {
            for (int i = 0; i < Box.COLUMN_TOTAL; i++)
            {
                firstRowZero[i] = Random.value > 0.5f ? 1 : 0;
                secondRowZero[i] = Random.value > 0.5f ? 1 : 0;
            }
            
            int indexBall = Random.Range(1, 4);
            firstRowZero[indexBall] = 2;
            secondRowZero[indexBall] = 1;
            
        }

        /// <summary>
        /// Chooses the cells in rows 2 to 4 that stay movable, as indices counted from row 2 (index
        /// 10). Case 2 is a vertical line of three. Cases 0 and 1 are one cell in row 2, three
        /// neighbours in row 3 and one row-4 cell to the left or right. Example for case 0 with
        /// start 2: 12, 16, 17, 18, 21.
        /// </summary>
        private void setNonStoneBox()
        {
            //row 2 startIndex
            int rowStartIndex = Box.COLUMN_TOTAL * 2;
            switch (Random.Range(0, 3))
            {
                case 0:
                    int start = Random.Range(2, 4);
                    nonStoneBox = new int[] {
                        rowStartIndex + start,
                        rowStartIndex + start + (Box.COLUMN_TOTAL-1),
                        rowStartIndex + start + (Box.COLUMN_TOTAL),
                        rowStartIndex + start + (Box.COLUMN_TOTAL+1),
                        rowStartIndex + start + ((2* Box.COLUMN_TOTAL) -1),
                    };
                    break;
                case 1:
                    nonStoneBox = new int[5];
                    start = Random.Range(1, 3);
                    nonStoneBox = new int[]
                    {
                        rowStartIndex + start,
                        rowStartIndex + start + (Box.COLUMN_TOTAL-1),
                        rowStartIndex + start + (Box.COLUMN_TOTAL),
                        rowStartIndex + start + (Box.COLUMN_TOTAL+1),
                        rowStartIndex + start + ((2* Box.COLUMN_TOTAL) +1),
                    };
                    break;
                case 2:
                    nonStoneBox = new int[3];
                    start = Random.Range(1, 4);
                    nonStoneBox = new int[]
                    {
                        rowStartIndex + start,
                        rowStartIndex + start + Box.COLUMN_TOTAL,
                        rowStartIndex + start + (2* Box.COLUMN_TOTAL)
                    };
                    break;
            }
        }

        /// <summary>
        /// Any cell absent from nonStoneBox is a stone; CreateLevel fills nonStoneBox before any
        /// call whenever isBrainiac is true.
        /// </summary>
        private bool isStone(int boxIndex)
        {
            if (System.Array.Exists(nonStoneBox, obj => obj == boxIndex))
            {
                return false;
            }
            return true ;
        }

        private void OnEnable()
        {
            isBrainiac = HOME.selectedGameMode == GAMEMODE.HARD;
        }
        private void Awake()
        {
            // Takes the screen width in units where the height is 1024, subtracts 555 and halves
            // the rest, using integer division. Example: 1920x1080 gives (1820 - 555) * 0.5 =
            // 632.5.
            float xPos = ((Screen.width * 1024 / Screen.height) - 555) * 0.5f;
            (transform as RectTransform).anchoredPosition = new Vector2(xPos,-72);
         }
    }
}
