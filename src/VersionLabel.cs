using UnityEngine;

public class VersionLabel : MonoBehaviour 
{
    UILabel mLabel;

    void Awake()
    {
        mLabel = GetComponent<UILabel>();
    }
	// Use this for initialization
	void Start () 
	{
        if (mLabel != null)
        {
            // Shows nothing extra if the object has no UILabel.
            mLabel.text = "Ver. " + Plugins.GetAppVersion();
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	    
	}
}
