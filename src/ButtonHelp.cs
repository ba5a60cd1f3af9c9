/*
 * Pulsing hint over a button: Show makes its widgets opaque and starts the pulse, and Hide makes
 * them transparent and stops Update.
 */
using UnityEngine;

public class ButtonHelp : MonoBehaviour 
{
    UIWidget[] widgetList;
    Transform mTrans;

    float scale = 1f;
    float target = 1.3f;
	void Awake ()
    {
        widgetList = GetComponentsInChildren<UIWidget>();
        mTrans = transform;

        Hide();
	}
	
	void Start ()
    {
	}
	
	void Update ()
    {
        scale = Mathf.MoveTowards(scale, target, Time.deltaTime); 
        mTrans.localScale = new Vector3(scale, scale, 1f);

        if (Mathf.Approximately(scale, target))
        {
            // Flips the target between 1.3 and 1.0: reaching 1.3 gives 1 + 0 = 1, and reaching 1
            // gives 1 + 0.3 = 1.3. At one unit per second, each leg takes 0.3 s.
            target = 1f + Mathf.Abs(target - 1.3f);
        }        
	}

    public void Show()
    {
        foreach (UIWidget each in widgetList)
        {
            each.alpha = 1f;
        }

        enabled = true;
    }

    public void Hide()
    {
        foreach (UIWidget each in widgetList)
        {
            each.alpha = 0f;
        }

        enabled = false;
    }
}
