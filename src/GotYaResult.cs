/*
 * Shows the result of a car draw. UpdateCarInfoUI fills the class, image, message and retry cost
 * from the drawn car, then pops up a reward message for gold or an item from the server reply.
 * Awake puts the component in a static slot so other code can reach it through get. The owning
 * MyCarHouseMain must be assigned before the buttons are used, because closing and retrying both
 * hand control back to it.
 */
using System.Text;
using UnityEngine;

public class GotYaResult : MonoBehaviour
{
	#region private variable
	private MyCarHouseMain m_MyCarHouseMain;
	#endregion private variable

	#region get/set function
	/// <summary>
	/// Write-only. If it is never set, Release and OnRetry run against a null owner.
	/// </summary>
	public MyCarHouseMain myCarHouseMain { set { m_MyCarHouseMain = value; } }
	#endregion  get/set function

	#region static variabled
	static GotYaResult ms_Instance;
	#endregion static variable

	#region static function
	/// <summary>
	/// Null before any Awake and again after Release. If two copies awake, the later one takes the
	/// slot.
	/// </summary>
	public static GotYaResult get { get { return ms_Instance; } }
	#endregion static function

	#region inspector variable
	public UILabel m_lbCarName;
	public UILabel m_lbCarClass;
	
	public UISprite m_CarImage;
	
	public UILabel m_lbRetryButtonCost;
	#endregion  variable

	#region MonoBehaviour function

	void Awake()
	{
		ms_Instance = this;
	}
	#endregion MonoBehaviour function

	#region member function
	void OnClose()
	{
		// Closing asks for confirmation first. The popup gets this gameObject and the method name
		// Release, so renaming Release breaks the close path.
		PopUp.Create(PopUp.eStyle.YesNo, gameObject, "Release", string.Empty, "GotYaClose");
	}

	void Release()
	{
		// The owner is told before the object is destroyed. The static slot is cleared last so get
		// stops returning the destroyed instance.
		m_MyCarHouseMain.OnCloseGotYaResult();
		GameObject.DestroyImmediate(gameObject);
		ms_Instance = null;
	}

	void OnRetry()
	{
		m_MyCarHouseMain.OnRetryGotYaResult();
	}

	#endregion

	#region util function
	public void UpdateCarInfoUI(HTTP_GotYa serverData, CarDynamicData carData)
	{
		m_lbCarClass.text = string.Format("{0} class", carData.userCarClassType.ToString());

		// The sprite name is the car name and class joined by an underscore; car name A with class
		// B gives A_B.
		StringBuilder spriteString = new StringBuilder();
		spriteString.Append(carData.carName.ToString());
		spriteString.Append("_");
		spriteString.Append(carData.userCarClassType.ToString());

		m_CarImage.spriteName = spriteString.ToString();
		
		string getCarMessageFormat = Localization.instance.Get("GotYaGetCarMessage");
		string carName = "CarName_" + carData.carName.ToString();
		carName = Localization.instance.Get(carName);
		// The localized format receives the class as {0} and the localized car name as {1}.
		getCarMessageFormat = string.Format(getCarMessageFormat, carData.userCarClassType.ToString(), carName);
		m_lbCarName.text = getCarMessageFormat;

		int gotyaCost = carData.gotyaRetryCost;
		// While the draw sale is running, the retry label shows the sale's retry cost instead of the
		// car's own retry cost.
		if(EventDataBase.instance.carGotyaSaleDataBase.isEventActive)
			gotyaCost = EventDataBase.instance.carGotyaSaleDataBase.retryTrophyCost;
		m_lbRetryButtonCost.text = gotyaCost.ToString();

		// The server item number is cast to the item enum, and the enum name is used as the
		// localization key for the item name.
		CRSystem.eItemCode eitemCode = (CRSystem.eItemCode)serverData.itemNo;
		
		string popMessageFormat = string.Empty;
		string itemName = Localization.instance.Get(eitemCode.ToString());

		// Gold takes priority. When goldAmt is nonzero, the gold message (which also names the
		// item) is shown, the gold amount is logged, and the item-only branch is skipped. When
		// both values are 0, no popup appears.
		if (serverData.goldAmt != 0)
		{
			string goldCount = serverData.goldAmt.ToString();
			popMessageFormat = string.Format(Localization.instance.Get("GotYaGetItemAndGold"), carData.userCarClassType.ToString(), itemName, goldCount);
			
			PopUp.Create(PopUp.eStyle.Ok, gameObject, string.Empty, string.Empty, popMessageFormat);

			Generic_HTTP_Log.EventMoneyGive("002", 0L, serverData.goldAmt, 0L);
		}
		else if (serverData.itemNo != 0)
		{
			// 서버에서 아이템 넘버 보내줌. 꽝이면 0.
			popMessageFormat = string.Format(Localization.instance.Get("GotYaGetItem"), carData.userCarClassType.ToString(), itemName);
			PopUp.Create(PopUp.eStyle.Ok, gameObject, string.Empty, string.Empty, popMessageFormat);
		}
	}
	#endregion util function
}
