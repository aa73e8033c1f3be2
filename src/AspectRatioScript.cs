/*
 * Records the camera's orthographic size on Awake and, on Start, enlarges it when the screen is
 * narrower than targetAspect.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AspectRatioScript : MonoBehaviour {

    public float targetAspect;
    float orthographicSize;

    void Awake()
    {
        Camera mainCamera = GetComponent<Camera>();
        orthographicSize = mainCamera.orthographicSize;
    }

    void Start () {
        setOrthographicSize();
    }
	
	// Update is called once per frame
	void Update () {
    }

    void setOrthographicSize()
    {
        float screenAspectRatio = (float) Screen.width / (float)Screen.height;
        float windowaspect = screenAspectRatio / targetAspect;
        Camera cam = GetComponent<Camera>();
        if (windowaspect < 1.0)
        {
            // Example: target 0.75 and screen 0.5 give 0.667, so a size of 5 becomes 7.5; wider
            // screens keep the original size.
            cam.orthographicSize = orthographicSize / windowaspect;
        }

    }
}
