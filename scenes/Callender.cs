// The birth-date picker's CALLENDER prefab, built as the Unity prefab would hold it: day, month and
// year columns (a ScrollRect with a SlowDownScroller, its content panel stacking the items, and an
// inactive item template that Callender copies), the selection bar across them, the column labels
// and the close button. The bar's centre is where the first item of each column starts.
using UnityEngine;
using UnityEngine.UI;
using StandIn;

public static class CallenderPrefab
{
    public static readonly Color Selected = new Color(0.2f, 0.6f, 1f, 1f);
    const float ItemHeight = 80;

    public static void Register()
    {
        Engine.RegisterPrefab("CALLENDER", Make);
    }

    static GameObject Make()
    {
        GameObject root = Build.Canvas("CALLENDER");
        Callender cal = root.AddComponent<Callender>();
        GameObject bar = Build.UI("selectionarea", root, 0, 0, 720, 60, typeof(Image));
        Column(cal, root, bar, "day", -230, DateType.DAY, "daytextobj", "dayitemPref", "dayListparent");
        Column(cal, root, bar, "month", 0, DateType.MONTH, "monthtextobj", "mmitem", "monthListparent");
        Column(cal, root, bar, "year", 230, DateType.YEAR, "yeartextobj", "yearItempref", "yearListparent");
        cal.Set("selectionArea", bar).Set("daysListAligner", root.transform.Find("daycolumn").GetComponent<SlowDownScroller>());
        Build.Button("closecallender", root, Translater.TransLate(131), 0, -320).On(cal, "CloseCallender");
        return root;
    }

    static void Column(Callender cal, GameObject root, GameObject bar, string name, float x, DateType type,
        string labelField, string itemField, string listField)
    {
        GameObject col = Build.UI(name + "column", root, x, 0, 200, 5 * ItemHeight, typeof(ScrollRect), typeof(SlowDownScroller));
        // Pivot at the top: the first item stacks just under it, on the bar's centre.
        GameObject content = Build.UI(name + "s", col, 0, ItemHeight / 2, 200, 0, typeof(VerticalLayoutGroup));
        RectTransform contentRect = content.GetComponent<RectTransform>();
        contentRect.pivot = new Vector2(0.5f, 1f);
        ScrollRect scroller = col.GetComponent<ScrollRect>();
        scroller.content = contentRect;
        col.GetComponent<SlowDownScroller>().Set("selectionArea", bar.transform).Set("contentPannel", content.transform).Set("scroller", scroller);

        GameObject item = Build.UI(name + "item", col, 0, 0, 200, ItemHeight, typeof(Image), typeof(CallenderItemSelection));
        Build.Label(name + "text", item, string.Empty, 0, 0, 200, ItemHeight);
        CallenderItemSelection sel = item.GetComponent<CallenderItemSelection>();
        sel.datetype = type;
        sel.Set("normalcolor", Color.white).Set("selectedcolor", Selected).Set("contentpannel", content.transform)
            .Set("selctionCenter", bar.transform).Set("scroller", scroller);
        item.SetActive(false);

        GameObject label = Build.Label(name + "label", root, string.Empty, x, 3 * ItemHeight + 20, 200);
        cal.Set(labelField, label).Set(itemField, item).Set(listField, content);
    }
}
