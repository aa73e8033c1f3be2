/*
 * Remembers where a fruit started and can put it back there. Its 2D collider is sized to its rect
 * so it can set off a basket's trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;


public class FallingFruit : MonoBehaviour
{
    public Vector3 initPos;

    // Use this for initialization
    void Start()
    {
        // Captured in Start, so calling Reposition before Start has run moves the fruit to (0, 0,
        // 0).
        initPos = transform.position;


        BoxCollider2D col = GetComponent<BoxCollider2D>();
        col.size = RectSize();
    }

	public Vector3 Reposition(){

		transform.position = initPos;
		// Returns the start position as well as applying it.
		return initPos;
    }

    private Vector2 RectSize()
    {
        Vector3[] corners = new Vector3[4];
        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.GetLocalCorners(corners);
        Vector2 size = new Vector2();
        size.x = Vector3.Distance(corners[0], corners[3]);
        size.y = Vector3.Distance(corners[0], corners[1]);
        return size;
    }



}
