/*
 * Runs a three-column scrolling birth-date picker whose columns are built in turn. Years are built
 * at Start, months only after a year is selected, and days only after a month is selected; each
 * wait is a coroutine that checks once per frame. Items report their movement through
 * IsInSelectionArea, which records the value of any item inside the selection box and, once year
 * and month are known, shows only as many day items as that month has. CloseCallender passes day,
 * month and year to the static CallenderCallback once, clears it, and destroys the picker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Callender : MyUtils {

    [SerializeField]
    GameObject daytextobj;
    [SerializeField]
    GameObject yeartextobj;
    [SerializeField]
    GameObject monthtextobj;
    [SerializeField]
    GameObject yearItempref;
    [SerializeField]
    GameObject mmitem;
    [SerializeField]
    GameObject dayitemPref;
    [SerializeField]
    GameObject yearListparent;
    [SerializeField]
    GameObject monthListparent;
    [SerializeField]
    GameObject dayListparent;
    [SerializeField]
    GameObject selectionArea;
    [SerializeField]
    List<GameObject> daysList;
    [SerializeField]
    SlowDownScroller daysListAligner;



    /// <summary>
    /// Inclusive range of the year column, set by Open; 1900 to 2016 gives 117 items.
    /// </summary>
    int startY = 1900;
    int endY = 2016;

    /// <summary>
    /// selectedDaysCount is the length of the chosen month. startDaysCount is the length the day
    /// column currently shows and stays zero until the day column exists.
    /// </summary>
    int selectedDaysCount;
    int startDaysCount;

    /// <summary>
    /// Receives day, month and year in that order; a value is -1 if that column never had a
    /// selection.
    /// </summary>
    public static Action<int, int, int> CallenderCallback;
   
    Bounds selectionBound;
    [SerializeField]
    int selectedyear =-1;
    [SerializeField]
    int selectedMonth =-1;
    [SerializeField]
    int selectedDay =-1;
    void Start()
    {
        Txt(daytextobj).text = Translater.TransLate(107);
        Txt(monthtextobj).text = Translater.TransLate(137);
        Txt(yeartextobj).text = Translater.TransLate(108);
        daysList = new List<GameObject>();
        // GetWorldCorners returns bottom-left, top-left, top-right and bottom-right in that order,
        // so the distance from corner 0 to 3 is the width and from 0 to 1 the height. The box is
        // the corners' average with a depth of 1, so Contains acts as a flat rectangle test.
        Vector3[] selectionWorldCorners = new Vector3[4];
        RCT(selectionArea).GetWorldCorners(selectionWorldCorners);
        selectionBound.center = (selectionWorldCorners[0] + selectionWorldCorners[1]
                                 + selectionWorldCorners[2] + selectionWorldCorners[3])/4.0f;
        selectionBound.size = new Vector3(
                                          Vector3.Distance(selectionWorldCorners[0],
                                          selectionWorldCorners[3]),
                                          Vector3.Distance(selectionWorldCorners[0],
                                          selectionWorldCorners[1]),
                                          1.0f);
        CreateYearColum();
    }

    public bool IsInSelectionArea(Transform t)
    {
        bool isIn = selectionBound.Contains(t.position);
        var item_selection = t.GetComponent<CallenderItemSelection>();
        // Only an item inside the box writes its value, and outside items change nothing, so the
        // last item to report from inside wins.
        if (isIn)
        {
            if (item_selection.datetype == DateType.YEAR)
            {
                selectedyear = item_selection.itemvalue;
            }
            else if (item_selection.datetype == DateType.MONTH)
            {
                selectedMonth = item_selection.itemvalue;
            }
            else if (item_selection.datetype == DateType.DAY)
            {
                selectedDay = item_selection.itemvalue;
            }
			// The month length needs both year and month; for example 2000 and 2 give 29, while
			// 1900 and 2 give 28.
			if (selectedyear != -1 && selectedMonth != -1)
            {
				selectedDaysCount = System.DateTime.DaysInMonth(selectedyear, selectedMonth);
            }
            // Day visibility is rebuilt only when the day column exists and the month length has
            // changed. Going from 31 to 30, all items are hidden, the first 30 are shown again,
            // and day 30 becomes the scroll end.
            if (startDaysCount != 0 && startDaysCount != selectedDaysCount)
            {
                for (int i = 0; i < daysList.Count; i++)
                {
                    daysList[i].GetComponent<CallenderItemSelection>()
                               .isLastElement = false;
                    if (daysList[i].activeSelf)
                    {
                        daysList[i].SetActive(false);
                    }
                }
                for (int i = 0; i < selectedDaysCount; i++)
                {
                    if (!daysList[i].activeSelf)
                    {
                        daysList[i].SetActive(true);
                    }
                }
                // Marks the new final day as the lower scroll limit; the loop above cleared that
                // mark on every other day, including the former last day.
                daysList[selectedDaysCount- 1].GetComponent<CallenderItemSelection>()
                                              .isLastElement = true;
                startDaysCount = selectedDaysCount;
                // Makes the day column's aligner nudge and snap again now that items were hidden
                // or shown.
                daysListAligner.SetAgain();
            }
        }
        // Items use this result to choose their selected or normal colour.
        return isIn;
    }

    public void OnDaysScrollerValueChanged(Vector2 scrollerval)
    {
    }

    public void CreateYearColum()
    {
        int year = startY;
        var itemsList = new List<GameObject>();
        for (;year <= endY; year++)
        {
            GameObject new_lay_item = CreateChildInLayout(yearItempref, yearListparent);
            new_lay_item.GetComponent<CallenderItemSelection>().Init(this, year);
            itemsList.Add(new_lay_item);
            ChildText(new_lay_item).text = year.ToString();
        }
        // The first and last items act as scroll limits in CallenderItemSelection.Update.
        itemsList[0].GetComponent<CallenderItemSelection>().isFirstElement = true;
        itemsList[itemsList.Count - 1].GetComponent<CallenderItemSelection>().isLastElement = true;
        StartCoroutine(HoldTillYearSelection());
         
    }

    IEnumerator HoldTillYearSelection()
    {
        // Yields one frame per pass until some year item has settled inside the selection box.
        while (selectedyear == -1)
        {
            yield return null;
        }
		CreateMonthColum();
    }

    IEnumerator HoldTillMonthSelection()
    {
        while (selectedMonth == -1)
        {
            yield return null;
        } 
        CreateDaysColum();
    }

    public void CreateMonthColum()
    {
        int month = 1;
        var itemsList = new List<GameObject>();
        for (; month <= 12; month++)
        {
            GameObject new_lay_item = CreateChildInLayout(mmitem, monthListparent);
            new_lay_item.GetComponent<CallenderItemSelection>().Init(this, month);
            itemsList.Add(new_lay_item);
            ChildText(new_lay_item).text = month.ToString();
        }
        itemsList[0].GetComponent<CallenderItemSelection>().isFirstElement = true;
        itemsList[itemsList.Count - 1].GetComponent<CallenderItemSelection>().isLastElement = true;
        StartCoroutine(HoldTillMonthSelection());
    }

    public void CreateDaysColum()
    {
        int day = 1;
        // Builds all 31 day items; while they are built both counters hold the real month length,
        // then startDaysCount holds the 31 shown, so the next selection report hides the days the
        // month lacks.
        startDaysCount = System.DateTime.DaysInMonth(selectedyear, selectedMonth);
        selectedDaysCount = startDaysCount;
        var itemsList = new List<GameObject>();
        for (; day <= 31; day++)
        {
            GameObject new_lay_item = CreateChildInLayout(dayitemPref, dayListparent);
            new_lay_item.GetComponent<CallenderItemSelection>().Init(this, day);
            itemsList.Add(new_lay_item);
            ChildText(new_lay_item).text = day.ToString();
        }
        itemsList[0].GetComponent<CallenderItemSelection>().isFirstElement = true;
        itemsList[itemsList.Count - 1].GetComponent<CallenderItemSelection>().isLastElement = true;
        // daysList is filled only after all 31 items exist; IsInSelectionArea indexes it up to the
        // month length.
        daysList = new List<GameObject>(itemsList);
        startDaysCount = daysList.Count;
    }


    public static void Open(int startYear, int endYear)
    {
        // Spawns the picker from the Resources prefab named CALLENDER; set CallenderCallback to
        // receive the chosen date.
        Callender callender = MonoBehaviour.Instantiate(Resources.Load<GameObject>("CALLENDER")).GetComponent<Callender>();
        callender.startY = startYear;
        callender.endY = endYear;
    }

    public void CloseCallender()
    {
        if (CallenderCallback != null)
        {
            CallenderCallback(selectedDay, selectedMonth,selectedyear);
            // Cleared so that a later picker cannot call the earlier subscriber.
            CallenderCallback = null;
        }
        Destroy(this.gameObject);
    }
    public static Text ChildText(GameObject g)
    {
        return g.transform.GetComponentInChildren<Text>();
    }
    RectTransform RCT(GameObject g)
    {
        return g.GetComponent<RectTransform>();
    }
    /// <summary>
    /// Instantiates without a parent, then parents it and resets local position to zero and scale
    /// to one, so the layout group places it and the parent's scale does not shrink it.
    /// </summary>
    public static GameObject CreateChildInLayout(GameObject prefab, GameObject parent)
    {
        GameObject newobj = MonoBehaviour.Instantiate<GameObject>(prefab);
        newobj.SetActive(true);
        newobj.transform.SetParent(parent.transform);
        newobj.transform.localPosition = Vector3.zero;
        newobj.transform.localScale = Vector3.one;
        return newobj;
    }
	public static string GetMonthText(int monthindex)
	{
		return string.Empty;
	}
}
