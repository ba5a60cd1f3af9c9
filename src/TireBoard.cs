/*
 * Shows up to six tire icons and a countdown label for tire recovery. Setting tireCount redraws
 * the icons and writes the value to CRSystem and to an optional ViewPortCar. UseTire fades out the
 * last filled icon and lowers the count when the fade ends. Start registers the board with Timer,
 * and below the cap the board copies Timer's time each frame.
 */
using UnityEngine;

public class TireBoard : MonoBehaviour
{
    public enum eSprite
    {
        Tire_1,
        Tire_2,
        Tire_3,
        Tire_4,
        Tire_5,
        Tire_6
    }

    public UISprite[] sprite;
    public UILabel timeLabel;
    public GameObject haveTireObject;
    public float accumTime = 0f;
    public ViewPortCar viewPortCar;
    public bool gameStart;

	public long tireCount
    {
		get
		{
			return CRSystem.instance.tireCount;
		}
		set
		{
			// Six slots: for a value of 3, slots 0 to 2 are opaque and slots 3 to 5 get alpha 0.
			// MakePixelPerfect resets the size before the doubling, so repeated sets do not keep
			// enlarging it.
			for (int i = 0; i <= 5; i++)
			{
				if (i < value)
				{
					sprite[i].color = new Color(1f, 1f, 1f, 1f);
					sprite[i].spriteName = "PTMaxTireImg";
                    sprite[i].MakePixelPerfect();
                    sprite[i].transform.localScale *= 2f;
				}
				else
				{
					sprite[i].color = new Color(1f, 1f, 1f, 0f);
				}
			}		

			//set value
			if (viewPortCar != null)
			{
				viewPortCar.tireCount = value;
				Debug.Log("tireCount : " + value);
			}
			CRSystem.instance.tireCount = (int)value;
		}
    }

    public void UseTire()
    {
        // Counts above six have no icon to animate, so the count is lowered at once. Otherwise the
        // icon at index tireCount - 1 is faded, for example index 2 when three tires remain.
        if (tireCount - 1 > 5)
        {
            tireCount = CRSystem.instance.tireCount - 1;
            return;
        }


        gameStart = true;
        TweenColor tweenColor = TweenColor.Begin(sprite[tireCount - 1].gameObject, 0.5f, new Color(1f, 1f, 1f, 0f));
        TweenScale.Begin(sprite[tireCount - 1].gameObject, 0.5f, new Vector3(81f, 100f, 1f));
        tweenColor.method = UITweener.Method.EaseInOut;
        tweenColor.eventReceiver = gameObject;
        // OnFinishEvent runs when the fade ends; it does the actual decrement and clears
        // gameStart.
        tweenColor.callWhenFinished = "OnFinishEvent";
    }

    public void OnFinishEvent()
    {
        Debug.Log("TireBoard::OnFinishEvent");
        tireCount = CRSystem.instance.tireCount - 1;
        gameStart = false;
    }

    public float _time = 0;
    public float time
    {
        get { return _time; }
        set
        {
            _time = value;
            if (CRSystem.instance.tireCount >= CRSystem.instance.maxHaveTire)
            {
                timeLabel.text = "";
            }
            else
            {
                // For 125 seconds this gives "2:05"; at or above the cap the label is blanked
                // instead.
                int nMinute = (int)(_time / 60);
                int nSecond = (int)(_time % 60);
                string strTime = string.Format("{0}:{1:D2}", nMinute, nSecond);
                timeLabel.text = strTime;
            }
        }
    }

    void Start()
    {
        Timer.instance.tireBoard = this;
        Init();
    }

    void Update()
    {
        if (tireCount < CRSystem.instance.maxHaveTire)
        {
            time = Timer.instance.time;
        }
    }

    public void Init()
    {
        tireCount = CRSystem.instance.tireCount;
        time = CRSystem.instance.tireRemainSecs;
    }

    void OnBuyTire()
    {
        ShopTire.Create(gameObject);
    }

    public void ReFresh()
    {
        tireCount = CRSystem.instance.tireCount;
        time = 600f;
    }
}
