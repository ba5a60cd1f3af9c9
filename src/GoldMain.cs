/*
 * Shows a popup window that trades trophies for gold. A static field holds the single open window:
 * each Create first destroys any earlier window through ReleaseObject, then instantiates the
 * prefab under the object tagged "Popup" and records it. Each OnBuyGold handler stores an exchange
 * number, a trophy price and a gold amount in fields, then opens a yes/no popup. That popup is
 * given this object and a method name: OnBuyTrophy when trophies are short, OnBuyOk to confirm.
 * OnBuyOk runs a coroutine that sends the exchange number to the server, then either copies the
 * returned balances into the player data and closes, or clears the fields.
 */
using UnityEngine;
using System.Collections;

public class GoldMain : MonoBehaviour {
	//Interface
	private static GoldMain	currentGoldShop;
	
	/// <summary>
	/// These three fields carry the chosen offer from an OnBuyGold handler across the confirmation
	/// popup to OnBuyOk and the success path, and they are zeroed after every server reply.
	/// </summary>
	private int	exchangeNo;		//선택한 거래번호
	private int getGold;		//살 수있는 골드
	private int payTrophy;		//필요한 트로피
	
	public static GoldMain getThis
	{
		get{ return currentGoldShop; }
	}
	
	//------------------------------------------/
	//			Monobehaviour Functions			/
	//------------------------------------------/
	void Start () {
	}
	
	/// <summary>
	/// Opens the window at local position (0,0,-5) under the popup root. If no object has the
	/// "Popup" tag, the clone keeps its prefab transform at the scene root but is still registered
	/// as the current window.
	/// </summary>
	public static GoldMain Create (){
		ReleaseObject();
		//Create window
		GameObject clone = Instantiate(Resources.Load("UI/Prefabs/ShopGoldMain")) as GameObject;
		//Create Parent
		GameObject objParent = GameObject.FindGameObjectWithTag("Popup");
		
		if(objParent != null){
			clone.transform.parent = objParent.transform;
			clone.transform.localPosition = new Vector3(0,0,-5);
			clone.transform.localRotation = Quaternion.identity;
			clone.transform.localScale = Vector3.one;
		}
		
		GoldMain window = clone.GetComponent<GoldMain>();
		currentGoldShop = window;
		
		return window;
	}
	
	/// <summary>
	/// Same as Create() but places the window at vPosition; the skill slot's gold-shop shortcut
	/// opens it at z -400.
	/// </summary>
	public static GoldMain Create (Vector3 vPosition)
	{
		ReleaseObject();
		//Create window
		GameObject clone = Instantiate(Resources.Load("UI/Prefabs/ShopGoldMain")) as GameObject;
		//Create Parent
		GameObject objParent = GameObject.FindGameObjectWithTag("Popup");
		
		if(objParent != null){
			clone.transform.parent = objParent.transform;
			clone.transform.localPosition = vPosition;
			clone.transform.localRotation = Quaternion.identity;
			clone.transform.localScale = Vector3.one;
		}
		
		GoldMain window = clone.GetComponent<GoldMain>();
		currentGoldShop = window;
		
		return window;
	}
	
	public static void ReleaseObject()
	{
		// Does nothing when no window is open, so both Create overloads can call it
		// unconditionally.
		if(currentGoldShop == null)
			return;
		
		// DestroyImmediate removes the object within the same frame, so a clone created right
		// after never coexists with the old one.
		DestroyImmediate(currentGoldShop.gameObject);
		currentGoldShop = null;
	}

	
	//나가기
	private void OnExitButton()
	{
		ReleaseObject();
	}
	
	/// <summary>
	/// Compares against CRSystem's trophy count, and an exact match passes: 5 trophies for a
	/// 5-trophy offer returns true.
	/// </summary>
	private bool CheckTrophy(long cost){
		
		if(CRSystem.instance.myTrophy >= cost)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Example tier: exchange 3 costs 5 trophies for 2500 gold. With 4 trophies CheckTrophy fails,
	/// and the popup offers the trophy shop instead of the purchase.
	/// </summary>
	private void OnBuyGold_1(){
		exchangeNo = 3;
		payTrophy = 5;
		getGold = 2500;
		
		Vector3	vPopupPosition = new Vector3(0,0,-450);
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
			return;
		}	
		
		PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo, this.gameObject, "OnBuyOk", string.Empty, "BuyGoldExp",
			getGold,payTrophy);
	}
	
	private void OnBuyGold_2(){
		exchangeNo = 4;
		payTrophy = 10;
		getGold = 6000;
		
		Vector3	vPopupPosition = new Vector3(0,0,-450);
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo,this.gameObject, "OnBuyTrophy", string.Empty,"ShortTrophy");
			return;
		}	
		
		// The popup amounts here are literals and must be kept equal to getGold and payTrophy
		// above, which the success path reports and logs.
		PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo, this.gameObject, "OnBuyOk", string.Empty, "BuyGoldExp", 
			6000,10);
	}
	
	private void OnBuyGold_3(){
		exchangeNo = 9;
		payTrophy = 20;
		getGold = 14000;
		
		Vector3	vPopupPosition = new Vector3(0,0,-450);
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
			return;
		}
		
		PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo, this.gameObject, "OnBuyOk", string.Empty, "BuyGoldExp", 
			14000,20);
	}
	
	private void OnBuyGold_4(){
		exchangeNo = 10;
		payTrophy = 30;
		getGold = 24000;
		
		Vector3	vPopupPosition = new Vector3(0,0,-450);
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty,"ShortTrophy");
			return;
		}
		
		PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo, this.gameObject, "OnBuyOk", string.Empty, "BuyGoldExp", 
			24000,30);
	}
	
	private void OnBuyGold_5(){
		exchangeNo = 11;
		payTrophy = 50;
		getGold = 45000;
		
		Vector3	vPopupPosition = new Vector3(0,0,-450);
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
			return;
		}
		
		PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo, this.gameObject, "OnBuyOk", string.Empty, "BuyGoldExp", 
			45000,50);
	}
	
	private void OnBuyGold_6(){
		exchangeNo = 12;
		payTrophy = 100;
		getGold = 100000;
		
		Vector3	vPopupPosition = new Vector3(0,0,-450);
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(vPopupPosition,PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
			return;
		}
		
		PopUp.Create(vPopupPosition, PopUp.eStyle.YesNo, this.gameObject, "OnBuyOk", string.Empty, "BuyGoldExp", 
			100000,100);
	}
	
	private void OnBuyOk(){
		// Only the stored exchange number is sent; the amounts shown to the player stay on the
		// client.
		StartCoroutine( RequestExchangeGold(exchangeNo) );
	}
	
	private IEnumerator RequestExchangeGold(int ExchangeItemCode)
	{
		// The loading indicator covers the request and is released before any result popup
		// appears.
		Loading.Create(string.Empty);
		
		ODExChangeGoldCommand command = OANetCommand.MakeInstance<ODExChangeGoldCommand>();
		command.Init(ExchangeItemCode);
		// Waits for the dispatcher coroutine to finish, so responseResult is filled before it is
		// read below.
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		// The result is copied out before the command instance is destroyed.
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if (result.isSuccess) {
			ExchangeGoldCompleteServer();
		}
		else {
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
			ExchangeGoldFailServer();
		}
	}
	
	private void OnBuyTrophy(){
		// The position is read before this window is destroyed, so the trophy shop opens in the
		// same place.
		Vector3	vPosition = transform.localPosition;
		
		ShopTrophy.Create(HTTP.instance.accountSeq);
		ShopTrophy.getThis.transform.localPosition = vPosition;
		
		ReleaseObject();
	}
	
	private void ExchangeGoldCompleteServer()
	{
		// Reads the reply stored under this key; the new balances are taken as the server reports
		// them rather than computed from getGold and payTrophy.
		HTTP_ExchangeGold http = (HTTP_ExchangeGold)HTTP_Recv.instance.GetRecvData("HTTP_ExchangeGold");
		
		
		//정상적으로 구매했다면, 골드를 추가하고 트로피를 삭감
		PlayerDataBase.instance.gold = http.remainGoldAmt;
		PlayerDataBase.instance.trophy = http.remainTrophyCnt;
		
		PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, 
			"BuyCompleteGold",getGold.ToString());
		// Logged before the fields are zeroed, since the log needs getGold and payTrophy.
		Generic_HTTP_Log.GoldExchange(getGold,payTrophy,PlayerDataBase.instance.trophy,PlayerDataBase.instance.gold);
		
		exchangeNo = 0;
		payTrophy = 0;
		getGold = 0;

		//창닫기
		ReleaseObject();
	}
	
	/// <summary>
	/// After a failed exchange the window stays open, and only the chosen offer is cleared.
	/// </summary>
	private void ExchangeGoldFailServer()
	{
		exchangeNo = 0;
		payTrophy = 0;
		getGold = 0;
	}
}
