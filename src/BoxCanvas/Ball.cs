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
            rowNo = (int)(-Mathf.Ceil(transform.localPosition.y / 110));
            clmNo = (int)Mathf.Floor(transform.localPosition.x / 110);
            boxGridIndex = (rowNo * 5) + clmNo;
            if (boxGridIndex < boxGridList.Count)
            {
                boxGridList[boxGridIndex].hasBall = true;
            }
           
        }
    }
}
