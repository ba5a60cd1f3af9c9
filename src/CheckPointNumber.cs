/*
 * Shows a checkpoint number: Play sets the digit sprites, makes all child widgets opaque and
 * starts the animation; Update hides them and disables itself once the animation stops.
 */
using UnityEngine;

public class CheckPointNumber : MonoBehaviour
{
    private UIWidget[] widgets;
    public SortNumericSprite numeric;

    void Awake()
    {
        widgets = GetComponentsInChildren<UIWidget>();
    }

    void Start( )
    {
        SetAlpha( 0f );
        enabled = false;
    }
    
	void Update () {
        if (!animation.isPlaying)
        {
            SetAlpha( 0f );
            enabled = false;
        }
	}

    void SetAlpha(float a) {
        a = Mathf.Clamp01( a );
        foreach (UIWidget w in widgets)
            w.alpha = a;
    }

    public void Play(int n)
    {
        SetAlpha( 1f );

        numeric.SetNumericSprite( n );

        animation.Play();
        enabled = true;
    }
}
