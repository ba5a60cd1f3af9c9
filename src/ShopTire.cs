/*
 * Exchanges trophies for tires in a shop window built like the gold shop. A static field holds the
 * single open instance; Create replaces any earlier one and remembers the caller as sender. Each
 * OnBuyTire handler stores an exchange number, a trophy price and a tire count, then opens a
 * yes/no popup that calls back by name into OnBuyTrophy or OnBuyOk. The confirmed request runs as
 * a coroutine. On success the returned counts overwrite CRSystem's tire and trophy values, sender
 * is told to refresh and the window closes.
 */
using UnityEngine;
using System.Collections;

public class ShopTire : MonoBehaviour {
	//Interface
	private static ShopTire	currentShopTire;
	
	private int exchangeNo;	  //선택한 거래번호
	private int	getTire;	  //살 수 있는 타이어 수
	private int	payTrophy;	  //사용할 트로피
	
	/// <summary>
	/// The object that opened the shop receives a "ReFresh" message after a successful exchange,
	/// and is then cleared so it is notified once.
	/// </summary>
	private GameObject _sender;
	public GameObject sender{
		get{ return _sender; }
		set{ _sender = value; }
	}
	
	//------------------------------------------/
	//			Monobehaviour Functions			/
	//------------------------------------------/
	void Start () 
	{
	}
	
	public static ShopTire Create (GameObject sender)
	{
		ReleaseObject();
		//Create window
		GameObject clone = Instantiate(Resources.Load("UI/Prefabs/ShopTireMain")) as GameObject;
		//Create Parent
		GameObject objParent = GameObject.FindGameObjectWithTag("Popup");
		
		if(objParent != null){
			clone.transform.parent = objParent.transform;
			clone.transform.localPosition = new Vector3(0,0,-5);
			clone.transform.localRotation = Quaternion.identity;
			clone.transform.localScale = Vector3.one;
		}
		
		ShopTire window = clone.GetComponent<ShopTire>();
		currentShopTire = window;
		
		window.sender = sender;
		
		return window;
	}
	
	public static void ReleaseObject()
	{
		if(currentShopTire == null)
			return;
		
		DestroyImmediate(currentShopTire.gameObject);
		currentShopTire = null;
	}
	
	//나가기
	private void OnExitButton()
	{
		ReleaseObject();
	}
	
	
	/// <summary>
	/// Opens the trophy shop and then destroys this window; the trophy shop gets no position
	/// carried over here.
	/// </summary>
	private void OnBuyTrophy(){
		ShopTrophy.Create(HTTP.instance.accountSeq);
		ReleaseObject();
	}
	
	private void OnBuyTire_1(){
		exchangeNo = 1;
		payTrophy = 5;
		getTire = 5;
		
		if(!CheckTrophy(payTrophy)){
			// Popups target the registered static instance rather than this; both are the same
			// object while the window was opened through Create.
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
			return;
		}	
		
		PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk", string.Empty, "BuyTireExp", getTire,payTrophy);
	}
	
	private void OnBuyTire_2(){
		exchangeNo = 2;
		payTrophy = 10;
		getTire = 12;
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
			return;
		}	
		
		PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk", string.Empty, "BuyTireExp", getTire,payTrophy);
	}
	
	/// <summary>
	/// Example: exchange 5 costs 20 trophies for 30 tires, and a player holding 19 gets the
	/// shortage popup.
	/// </summary>
	private void OnBuyTire_3(){
		exchangeNo = 5;
		payTrophy = 20;
		getTire = 30;
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
			return;
		}	
		
		PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk", string.Empty, "BuyTireExp", getTire,payTrophy);
	}
	
	private void OnBuyTire_4(){
		exchangeNo = 6;
		payTrophy = 30;
		getTire = 50;
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
			return;
		}	
		
		PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk", string.Empty, "BuyTireExp", getTire,payTrophy);
	}
	
	private void OnBuyTire_5(){
		exchangeNo = 7;
		payTrophy = 50;
		getTire = 90;
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
			return;
		}			
		
		PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk", string.Empty, "BuyTireExp", getTire,payTrophy);
	}
	
	private void OnBuyTire_6(){
		exchangeNo = 8;
		payTrophy = 100;
		getTire = 200;
		
		if(!CheckTrophy(payTrophy)){
			PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");
			return;
		}	
		
		PopUp.Create(PopUp.eStyle.YesNo, currentShopTire.gameObject, "OnBuyOk", string.Empty, "BuyTireExp", getTire,payTrophy);
	}
	
	private bool CheckTrophy(long cost){
		
		if(CRSystem.instance.myTrophy >= cost)
			return true;
		else
			return false;
	}	
	
	private void OnBuyOk(){
		StartCoroutine( RequestExchangeTire(exchangeNo));
	}
	
	/// <summary>
	/// Shows loading, dispatches and waits, copies the result, destroys the command, hides loading,
	/// then branches on success.
	/// </summary>
	private IEnumerator RequestExchangeTire(int exchangeItemCode)
	{	
		Loading.Create(string.Empty);
		
		ODExChangeTireCommand command = OANetCommand.MakeInstance<ODExChangeTireCommand>();
		command.Init(exchangeItemCode);
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if (result.isSuccess) {
			ExchangeTireCompleteServer();
		}
		else {
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
			ExchangeTireFailServer();
		}
	}
		
	
	private void ExchangeTireCompleteServer()
	{
		HTTP_ExchangeTire http = (HTTP_ExchangeTire)HTTP_Recv.instance.GetRecvData("HTTP_ExchangeTire");
		
		//정상적으로 구매했다면, 타이어를 추가하고 트로피를 삭감
		CRSystem.instance.tireCount = (int)http.remainTireCnt;
		// Both counts come from the server reply, so local values follow the server instead of
		// adding getTire.
		CRSystem.instance.myTrophy = http.remainTrophyCnt;
		
		Debug.Log("ExchangeTireCompleteServer" + currentShopTire.sender);
		// Reads sender through the static instance, which is still this window because
		// ReleaseObject runs only at the end of this method.
		if(currentShopTire.sender != null){
			currentShopTire.sender.SendMessage("ReFresh");
			
			currentShopTire.sender = null;
		}
		
		PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "BuyCompleteTire", getTire.ToString());
		
		// Logged before the fields are reset, since the log reads getTire and payTrophy.
		Generic_HTTP_Log.TireCharge("002",getTire,payTrophy,CRSystem.instance.myTrophy,CRSystem.instance.tireCount);
		
		getTire = 0;
		payTrophy = 0;
		exchangeNo = 0;
		
		//창 닫기
		ReleaseObject();
	}
	
	private void ExchangeTireFailServer()
	{
		exchangeNo = 0;
		payTrophy = 0;
		getTire = 0;
	}
	
	private void OnClickInvite(){
		// Closes the shop before handing over to the main menu's invite flow.
		ReleaseObject();
		Generic_MainMenu.instance.OnInvite();
	}
}
