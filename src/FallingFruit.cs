using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;


public class FallingFruit : MonoBehaviour
{
    public Vector3 initPos;

    // Use this for initialization
    void Start()
    {
        initPos = transform.position;


        BoxCollider2D col = GetComponent<BoxCollider2D>();
        Vector2 s = RectSize();
        col.size = s;
    }

	public Vector3 Reposition(){

		transform.position = initPos;
		return initPos;
    }

    private Vector2 RectSize()
    {
        Vector3[] corners = new Vector3[4];
        RectTransform Rect = GetComponent<RectTransform>();
        Rect.GetLocalCorners(corners);
        Vector2 ReallScreenSize = new Vector2();
        ReallScreenSize.x = Vector3.Distance(corners[0], corners[3]);
        ReallScreenSize.y = Vector3.Distance(corners[0], corners[1]);
        return ReallScreenSize;
    }



}
