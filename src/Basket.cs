/*
 * Acts as one tappable basket in the fruit drop game. Its trigger collider catches falling fruit
 * and reports each catch to the shared FruitDropGameController, and each tap is forwarded to that
 * controller. The controller answers through OnRightOrWrongClicked, which picks a right or wrong
 * marker box by clickCounter, and EnableCheckMarks later reveals those boxes. OnBackPressed undoes
 * the latest tap and Reset returns the basket to its idle look. The button is enabled when the
 * controller reports that all fruits have fallen, and Reset disables it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class Basket : MyUtils {

    /// <summary>
    /// Number of taps already counted on this basket; OnRightOrWrongClicked reads it as a one-based
    /// index into rightBoxes and wrongBoxes.
    /// </summary>
    public int clickCounter = 0;
    [SerializeField]
    FruitDropGameController gmc;
    public List<GameObject> rightBoxes;
	public List<GameObject> wrongBoxes;
    public List<GameObject> fallenFruits;
    public GameObject tapIndexText;
	public Color normalBasketColor;
	public Color basketTappedColor;

    /// <summary>
    /// Marker boxes chosen so far, in tap order; the last entry is the one OnBackPressed hides and
    /// removes.
    /// </summary>
    public List<GameObject> SelectedBoxes;

	// Use this for initialization
	void Start () {

        tapIndexText = transform.GetChild(0).gameObject;

        BoxCollider2D col = GetComponent<BoxCollider2D>();
        // The collider takes the rect size and is moved down by a quarter of its height, so a rect
        // 200 units tall gets an offset of (0, -50).
        Vector2 s = RectSize();
        col.size = s;
        col.offset = new Vector3(0, -1 * (s.y / 4f));


        // Registered with the controller so the button is enabled once every fruit has landed.
        gmc.OnAllFruitsFallenCallbacks.Add(OnAllFruitsFallen);

        GetBtn().onClick.AddListener(() => {
            OnClick();
        });
	}


    private Vector2 RectSize()
    {
        Vector3[] corners = new Vector3[4];
        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.GetLocalCorners(corners);
        Vector2 size = new Vector2();
        // GetLocalCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0 to 3
        // span the width and corners 0 to 1 span the height.
        size.x = Vector3.Distance(corners[0], corners[3]);
        size.y = Vector3.Distance(corners[0], corners[1]);
        return size;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("fruit"))
        {
            // Disabling the fruit's collider keeps the same fruit from being counted twice. The
            // basket is added once per fruit, so it can appear several times in the controller's
            // list.
            other.enabled = false;
            gmc.basketsContainsFruits.Add(this.gameObject);
            gmc.fallenFruits.Add(other.gameObject);
            fallenFruits.Add(other.gameObject);
        }
    }

    private void OnClick()
    {
        if(!gmc.backbtn.activeSelf)
        {
            gmc.backbtn.SetActive(true);
        }


		GetImage().color = basketTappedColor;
		gmc.OnBasketClick(this);

    }


    public void OnRightOrWrongClicked(bool isright)
    {
        
        if(isright)
        {
			// clickCounter must be at least 1 here. With a counter of 2, rightBoxes[1] is picked
			// and moved to the last sibling so it draws over the others.
			GameObject box = rightBoxes[clickCounter - 1];
            SelectedBoxes.Add(box);
            box.transform.SetAsLastSibling();
        }
        else
        {
			GameObject box = wrongBoxes[clickCounter - 1];
            SelectedBoxes.Add(box);
            box.transform.SetAsLastSibling();

        }
    }

    public void EnableCheckMarks()
    {
        if(SelectedBoxes.Count == 1)
        {
            SelectedBoxes[0].SetActive(true);
        }
        else if(SelectedBoxes.Count == 2)
        {
            // With two boxes, each call reveals the first hidden one: the first call shows box 0
            // and the next shows box 1.
            if (!SelectedBoxes[0].activeSelf)
            {
                SelectedBoxes[0].SetActive(true);
            }
            else
            {
                SelectedBoxes[1].SetActive(true);
            }
        }
    }


    public void Reset()
    {
		GetImage().color = normalBasketColor;
        GetBtn().enabled = false;
        Txt(tapIndexText).text = string.Empty;

        // The counter goes back to zero only when boxes were selected; otherwise it keeps its
        // value.
        if (SelectedBoxes.Count > 0)
        {
            for (int i = 0; i < SelectedBoxes.Count; i++)
            {
                SelectedBoxes[i].SetActive(false);
            }

            SelectedBoxes.Clear();

           
            clickCounter = 0;
        }
    }

    public void OnBackPressed()
    {
        if(clickCounter>0)
        {
            clickCounter--;

            if(SelectedBoxes.Count>0)
            {
                SelectedBoxes[SelectedBoxes.Count - 1].SetActive(false);
                SelectedBoxes.RemoveAt(SelectedBoxes.Count - 1);
            }       

            // Fewer than two taps counted means the basket can take another tap, so the button is
            // enabled again.
            if(clickCounter<2)
            {
                GetBtn().enabled = true;

            }

            if(clickCounter==0)
            {
				GetImage().color = normalBasketColor;
            }


            string tapText = Txt(tapIndexText).text;

            // Tap text such as "1, 2" splits on commas and spaces into "1", "" and "2", so "1" is
            // kept when one tap remains.
            if (clickCounter == 1)
            {
                string[] taps = tapText.Split(new char[] { ',', ' ' });
                Txt(tapIndexText).text = taps[0];
            }
            else
            {
                Txt(tapIndexText).text = string.Empty;
            }
        }
    }

    private void OnAllFruitsFallen()
    {
        GetBtn().enabled = true;
    }
}
