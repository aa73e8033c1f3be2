/*
 * Represents one entry in a picker column: it stores its value and date type, tints itself
 * selected or normal, and limits how far its column can scroll. Callender calls Init right after
 * creating the item, which records its position and first colour. Each frame Update stops the
 * scroll and pins the content when the first item drops below, or the last item rises above, the
 * selection centre, and asks Callender about selection again only when the item has moved.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CallenderItemSelection : MyUtils {

    public bool isFirstElement;
    public bool isLastElement;
    public int itemvalue = -1;
    public float yOffset;
    Callender callender;

    [SerializeField]
    Color normalcolor;
    [SerializeField]
    Color selectedcolor;
    [SerializeField]
    Transform contentpannel;
    [SerializeField]
    Transform selctionCenter;
    [SerializeField]
    ScrollRect scroller;
    public DateType datetype;
    public bool isInited;
    Vector3 lastPos;
    public Vector3 TargetSelectionPosition()
    {
        return transform.position;
    }
    public void Init(Callender cal, int val)
    {
        itemvalue = val;
        lastPos = transform.position;

        bool isIn = cal.IsInSelectionArea(this.transform);
        GetImage().color = isIn ? selectedcolor : normalcolor;
        callender = cal;
        isInited = true;
    }
    void Start()
    {
    }
	void Update()
    {
        if (isFirstElement)
        {
            float currelemy = transform.position.y;
            float gotoY = selctionCenter.position.y;
            if (currelemy < gotoY)
            {
                scroller.velocity = Vector2.zero;
                Vector3 contentPos = contentpannel.position;
				// Adding the previous frame's offset from item to content places this item exactly
				// on the selection centre.
				contentPos.y = selctionCenter.position.y + yOffset;
                contentpannel.position = contentPos;
            }
        }

        if (isLastElement)
        {
            float currelemy = transform.position.y;
            float gotoY = selctionCenter.position.y;
            if (currelemy > gotoY)
            {
                scroller.velocity = Vector2.zero;
                Vector3 contentPos = contentpannel.position;
				contentPos.y = selctionCenter.position.y + yOffset;
                contentpannel.position = contentPos;
            }
        }



        // Checking only after movement keeps every item from calling Callender every frame; items
        // that have not been initialised are skipped.
        if (isInited && transform.position != lastPos)
        {
            lastPos = transform.position;
            bool isIn = callender.IsInSelectionArea(this.transform);
            GetImage().color = isIn ? selectedcolor : normalcolor;
        }
        // Recomputed after the limits, so those use the last frame's value; SlowDownScroller reads
        // it to centre the nearest item.
        yOffset = contentpannel.position.y - transform.position.y;
    }



}
