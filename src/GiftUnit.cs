/*
 * Shows one received gift in a list and lets the player claim it. Set fills the unit from a
 * RankManager.GiftData record: SetMessage builds the text from the present type and sender, and
 * SetDate shows how many days ago the gift arrived. The sprites follow the sender and type.
 * Claiming sends a receive request by presentSeq; on success the player's totals and money display
 * update, a popup confirms, and the gift is removed from rankManager.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class GiftUnit : MonoBehaviour
{
	public ViewPortCar viewPortCar;
	public LocalizePool local;
	public RankManager rankManager;
	public RankManager.GiftData data;
	public UISprite backSprite;
	public UISprite buttonSprite;
	
	private int _index;
	public int index
	{
		get
		{
			return _index;
		}
		set
		{
			_index = value;
		}
	}

	void Awake()
	{
		if( this.local == null )
		{
			this.local = GetComponent<LocalizePool>();
			this.local.Init();
		}
	}

	// Use this for initialization
	void Start()
	{

	}

	public void SetMessage( string name )
	{
		if( local != null )
		{
			StringBuilder presentName = new StringBuilder();

			// Type codes "001", "002" and "003" pick the tire, trophy and gold names; any other
			// code leaves the name empty.
			if( data.presentType == "001" )
			{
				presentName.Append(Localization.instance.Get("TireName"));
			}

			if( data.presentType == "002" )
			{
				presentName.Append(Localization.instance.Get("TrophyName"));
			}

			if( data.presentType == "003" )
			{
				presentName.Append(Localization.instance.Get("GoldName"));
			}

			// An accountSeq of -1 uses a format without a sender, filled with name and quantity;
			// otherwise the sender's name comes first.
			if( data.accountSeq != -1 )
			{
				string format = Localization.instance.Get("FriendPresent");
				string message = string.Format(format, name, presentName.ToString(), data.presentQty);
				local.SetLabel("Comment_Label", message, new object[0]);
			}
			else
			{
				string format = Localization.instance.Get("FenretoPresentMent");
				string message = string.Format(format, presentName.ToString(), data.presentQty);
				local.SetLabel("Comment_Label", message, new object[0]);
			}
		}
	}

	public void SetDate(string date)
	{
		System.DateTime nowTime = System.DateTime.Today;

		char[] seperator = {'U','T','C','.'};
		// Splitting on the characters U, T, C and '.' keeps the text before the first of them,
		// which must match the exact format or ParseExact throws.
		string[] first = date.Split(seperator);

		System.DateTime regTime = System.DateTime.ParseExact(first[0], "yyyy-MM-dd HH:mm:ss", null);
		// The parsed time is moved forward nine hours before being compared with today's local
		// midnight.
		regTime = regTime.AddHours(9);
		System.TimeSpan comp =  nowTime - regTime;

		// Days truncates toward zero, so any time since midnight gives 0 and the "ToDay" text,
		// while 30 hours before midnight gives 1.
		int dDay = comp.Days;

		if( local != null )
		{
			if( dDay == 0 )
			{
				string text = Localization.instance.Get("ToDay");
				local.SetLabel("D-day_Label", text, new object[0]);
			}
			else
			{
				string text = Localization.instance.Get("ReciveDate");
				local.SetLabel("D-day_Label", text, new object[]{dDay});
			}
		}
	}

	void OnGetGift()
	{
		StartCoroutine(this.ReqeustRecvGift(data.presentSeq));
	}
	
	private IEnumerator ReqeustRecvGift(long presentSeq)
	{
		Loading.Create();
		
		ODReciveGiftCommand command = OANetCommand.MakeInstance<ODReciveGiftCommand>();
		command.Init(presentSeq);
		
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if( result.isSuccess )
			{
				this.RecvGiftCompleteServer();
			}
			else
			{
				PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
			}
	}
	
	private void RecvGiftCompleteServer()
	{
		HTTP_RecvGiftTire recv = (HTTP_RecvGiftTire)HTTP_Recv.instance.GetRecvData("HTTP_RecvGiftTire");

		// Each type assigns recvQty as the new total instead of adding to it, and the log call
		// puts the quantity in the slot for that type.
		if( recv.recvType == "001" )
		{
			CRSystem.instance.tireCount = (int)recv.recvQty;
			Generic_HTTP_Log.PresentRecive(data.accountSeq, data.presentSeq, "001", 0, 0, recv.recvQty);
		}
		else
		if( recv.recvType == "002" )
		{
			CRSystem.instance.myTrophy = recv.recvQty;
			Generic_HTTP_Log.PresentRecive(data.accountSeq, data.presentSeq, "002", 0, recv.recvQty, 0);
		}
		else
		if( recv.recvType == "003" )
		{
			CRSystem.instance.myMoney = recv.recvQty;
			Generic_HTTP_Log.PresentRecive(data.accountSeq, data.presentSeq, "003", recv.recvQty, 0, 0);
		}

		// The money panel is found by tag and activated; tires go to the car view, trophies and
		// gold to the panel.
		GameObject infoObj = GameObject.FindGameObjectWithTag("MoneyInfo");
		if( infoObj != null )
		{
			NGUITools.SetActiveSelf(infoObj, true);
			MoneyInfo info = infoObj.GetComponent<MoneyInfo>();

			if( info != null )
			{
				if( recv.recvType == "001" )
				{
					viewPortCar.tireCount = CRSystem.instance.tireCount;
				}
				else
				if( recv.recvType == "002" )
				{
					info.myTrophy = CRSystem.instance.myTrophy;
				}
				else
				if( recv.recvType == "003" )
				{
					CRSystem.instance.myMoney = recv.recvQty;
					info.myMoney = CRSystem.instance.myMoney;
				}
			}
		}

		if( recv.recvType == "001" )
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "RecvTireComplete");
		}
		else
		if( recv.recvType == "002" )
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "RecvTrophyComplete");
			viewPortCar.mainMenu.GiftIconVisible();
		}
		else
		if( recv.recvType == "003" )
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "RecvGoldComplete");
		}
		
		viewPortCar.mainMenu.GiftIconVisible();
		
		// Both the gift's data and its unit are removed by presentSeq. When none remain, the
		// claim-all button is disabled and the cached gift list is dropped.
		rankManager.RemoveGiftData(data.presentSeq);
		
		rankManager.RemoveGiftUnit(data.presentSeq);
		
		if( rankManager.giftCount == 0 )
		{
			rankManager.giftComponent.allOkButton.isEnabled = false;
			HTTP_Recv.instance.RemoveRecvData("HTTP_GetGiftList");
		}
	}
	
	public void Set(int idx, RankManager.GiftData gift)
	{
		_index = idx;
		data = gift;

		SetMessage( data.nickName );
		SetDate( data.recvDate );

		// accountSeq -1 selects the first background sprite; tire gifts get the tire button sprite
		// and every other type the event box.
		if( data.accountSeq == -1 )
		{
			backSprite.spriteName = "PTRanking0";
		}
		else
		{
			backSprite.spriteName = "PTRanking1";
		}

		if( data.presentType == "001" )
		{
			buttonSprite.spriteName = "BTTire4";
		}
		else
		{
			buttonSprite.spriteName = "BTEventBox";
		}
	}
	
	public void SetEmpty()
	{
		local.SetLocalize("D-day_Label", "EmptyKey");
		local.SetLocalize("Comment_Label", "EmptyKey");
	}

	private IEnumerator LoadingProfileImage(string url)
	{
		// Downloads url and, when the request reports no error, creates an unlit material holding
		// the texture.
		WWW www = new WWW(url);
		
		yield return www;
		
		if( www.error == null )
		{
			Material mat = new Material(Shader.Find("Unlit/Texture"));
			Debug.Log(mat);
			mat.mainTexture = www.texture;
		}
	}
}
