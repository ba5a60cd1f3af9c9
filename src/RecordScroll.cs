/*
 * Keeps a scrolling list's local y between its starting position and a limit set by its button
 * count.
 */
using UnityEngine;

public class RecordScroll : MonoBehaviour
{
    public Vector3 beginPos;
    public UIButton[] buttons;
    public Vector3 endPos;
    float imageHeight = 87.0f;

    void Awake()
    {
        beginPos = gameObject.transform.localPosition;
        buttons = GetComponentsInChildren<UIButton>();
        
        endPos.x = beginPos.x;
        // The upper limit grows by 87 units per child button: 5 buttons give an end y of 435.
        endPos.y = ( buttons.Length * imageHeight );
        endPos.z = beginPos.z;
    }
	void Start () 
    {
	}
	
	void Update () 
    {
        if(transform.localPosition.y < beginPos.y)
        {
            transform.localPosition = beginPos;
        }
        if (transform.localPosition.y > endPos.y)
        {
            transform.localPosition = endPos;
        }
	}
}
