/*
 * Shows or hides one shared loading-indicator object, loaded from the Resources prefab
 * "Spinner123" on first show and kept alive across scene loads. Each instance spins its assigned
 * transform about the z axis.
 */
using UnityEngine;

public class Spinner123 : MonoBehaviour {

     /// <summary>
     /// Shared by every caller; hiding only deactivates it, so later shows reuse the same object.
     /// </summary>
     static GameObject obj;
    public   Transform tmp;
    public float speed = 1f;

   public static void ShowSpinner(bool show) {

        if (show)
        {
            if (obj == null)
            {
                obj = GameObject.Instantiate(Resources.Load<GameObject>("Spinner123"));
                DontDestroyOnLoad(obj);
            }
            obj.SetActive(true);
        }
        else if (obj != null)
        {
            obj.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update () {

        // Turns by speed times the frame's time.
        tmp.Rotate(new Vector3(0, 0, Time.deltaTime * speed));
	

	}


}
