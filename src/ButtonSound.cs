/*
 * On Awake, adds a listener that plays the button sound when the Button from GetBtn is clicked;
 * without a button it adds nothing.
 */
using UnityEngine.UI;
using UnityEngine;
public class ButtonSound :MyUtils {
    
    void Awake()
    {
   
        if (GetBtn() != null)
        {
            GetBtn().onClick.AddListener(() =>
            {
                SoundManager.PlayButtonSound();
            });
        }
    }
   
}
