/*
 * Builds and tears down the driver screen. Visible(true) sets up the shared menu widgets and
 * creates a DriverUnit under the rank manager once. It then either fetches the character list from
 * the server in a coroutine or reapplies the current driver from cached data. Visible(false)
 * destroys the unit. The hidden panel references must be assigned before Visible runs, because it
 * dereferences them.
 */
using UnityEngine;
using System.Collections;

public class Generic_DriverMain : MonoBehaviour
{
	[HideInInspector] public TitleMenu 	titleMenu;
	[HideInInspector] public MoneyInfo 	moneyInfo;
	[HideInInspector] public ViewPortCar    viewPortCar;
	[HideInInspector] public ViewPortRank   viewPortRank;
	[HideInInspector] public MainMenu 	mainMenu;
	[HideInInspector] public TireBoard 	tireBoard;			
	[HideInInspector] public PresentButton presentButton;

	public GameObject recordBoard;

	/// <summary>
	/// Set by CreateDriverUnit and cleared by RemoveDriverUnit; null while the screen is hidden or
	/// has not been shown yet.
	/// </summary>
	DriverUnit	driverUnit;

	void Awake()
	{

	}

	void Start ()
	{		
	}
	
	void Update ()
	{
		
	}

	/// <summary>
	/// Does nothing if a unit already exists, so repeated Visible(true) calls reuse it. The new
	/// unit receives this screen's menu, car viewport and money references and sits 168 units left
	/// inside the rank manager, and only then is the driver list initialised.
	/// </summary>
	private void CreateDriverUnit()
	{
		if(driverUnit == null)
		{
			GameObject goDriverUnit = Instantiate( Resources.Load( "UI/Prefabs/DriverUnit" ) ) as GameObject;
			driverUnit = goDriverUnit.GetComponent<DriverUnit>();
			driverUnit.mainMenu = this.mainMenu;
			driverUnit.viewPortCar = this.viewPortCar;
			driverUnit.moneyInfo = this.moneyInfo;
			goDriverUnit.transform.parent = viewPortRank.rankManager.gameObject.transform;
			goDriverUnit.transform.localPosition = new Vector3( -168, 0, 0 );
			goDriverUnit.transform.localScale = new Vector3( 1,1,1 );	
			viewPortRank.rankManager.InitDriverList();
		}
	}

	private void RemoveDriverUnit()
	{
		if( driverUnit != null )
		{
			DestroyImmediate( driverUnit.gameObject );
			driverUnit = null;
		}
	}

	public void Visible(bool flag)
	{
		if( flag )
		{
			NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Driver);			
		}
		
		NGUITools.SetActive(this.gameObject,flag);
		// The tire board is switched off and the rank viewport on, whatever the flag is.
		NGUITools.SetActive(this.tireBoard.gameObject, false);
		NGUITools.SetActive(this.viewPortRank.gameObject, true );
		
		Debug.Log("///////////////////DriverMain///////////////////////");
		NGUITools.SetActive(this.viewPortCar.gameObject,flag);
		this.viewPortCar.Init( ViewPortCar.eUseViewPort.Driver );	
		
		this.moneyInfo.Init(flag);
		this.mainMenu.VisibleOptionButton(false);
		
		if(flag)
		{
			titleMenu.title = "Character";
			titleMenu.comment = "EmptyKey";
			titleMenu.clockSprite.enabled = false;
			
			CreateDriverUnit();
	
			Debug.Log("isSyncDriver : " +CRSystem.instance.isSyncDriver);
			HTTP_GetCharacterList driver = (HTTP_GetCharacterList) 	HTTP_Recv.instance.GetRecvData("HTTP_GetCharacterList");
			// A fresh request is made when no character list response is cached or a resync was
			// requested; the flag is cleared first, so later visits use the cache.
			if( driver == null|| CRSystem.instance.isSyncDriver )
			{
				CRSystem.instance.isSyncDriver = false;
				StartCoroutine(ReciveCharacterAndCreate());
			}		
			else		
			{
				CRSystem.eDriverType driverType = CRSystem.instance.GetSelectDriver();
				CRSystem.instance.SelectDriver( driverType );	
				driverUnit.SetDriverState();		
			}
		}
		else
		{
			RemoveDriverUnit();
		}
	}
	
	private IEnumerator ReciveCharacterAndCreate()
	{
		Loading.Create(string.Empty);
		ODCharacterListCommand command = OANetCommand.MakeInstance<ODCharacterListCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));		
		// The result is read before the command is destroyed. The loading overlay is removed on
		// success and failure alike, and a failure opens the reboot popup.
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		if(result.isSuccess)
		{
			HTTP_GetCharacterList driver = (HTTP_GetCharacterList) 	HTTP_Recv.instance.GetRecvData("HTTP_GetCharacterList");
			CRSystem.instance.UpdateDriverData(driver);
			driverUnit.SetDriverState();		
		}
		else
		{
			RebootApplicationPopup.Create();
		}
	}
	
	void OnViewRecord() {
		Debug.Log("[DriverMain::OnViewRecord]");
		MyRecord.Create();
	}

	// 타이어 보내기 팝업.
	void OnUISendTireEvent()
	{
		SendTireEvent.Create(null);
	}
	
}
