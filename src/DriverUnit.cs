/*
 * Runs the driver selection screen. Each OnChoiceDriver handler stores a driver type in
 * choiceDriver and calls OnBuyDriver. For an owned driver, OnBuyDriver asks the server to select
 * it; otherwise it checks trophies, shows a confirm popup, and asks the server to buy it. Server
 * replies update the shared CRSystem.instance.driver entries and trophy count, and each success
 * path ends in SetDriverState, which redraws checkboxes, cost panels and labels from that shared
 * state. choiceDriver carries the pick across the popup and the coroutine, so it must stay
 * unchanged until the reply handler runs.
 */
using UnityEngine;
using System.Collections;

public class DriverUnit : MonoBehaviour
{
	public MainMenu mainMenu;
	public MoneyInfo moneyInfo;
	public ViewPortCar viewPortCar;
	public GameObject[] drivers;
	public UICheckbox[] driverCheck;
	public GameObject[] costInfo;

	/// <summary>
	/// Driver picked by the last OnChoiceDriver handler; read later by OnBuyOk and by the server
	/// reply handlers.
	/// </summary>
	public CRSystem.eDriverType choiceDriver;
	
	/// <summary>
	/// Cost parsed from the slot's cost label in OnBuyDriver; reset to 0 once a purchase completes.
	/// </summary>
	private int payDriver;
	
	[HideInInspector]
	public LocalizePool local;

	void Awake()
	{
		// When no pool was assigned in the inspector, the one on this object is fetched and
		// initialised before any label lookup.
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
	
	// Update is called once per frame
	void Update()
	{
	}

	private void GetDriverListCompleteServer()
	{
		Debug.Log("[DireverMain::GetDriverListCompleteServet]");

		Loading.ReleaseObject();

		HTTP_GetCharacterList recvData = (HTTP_GetCharacterList)HTTP_Recv.instance.GetRecvData("HTTP_GetCharacterList");

		// Each character the server lists is marked owned and gets its selected flag, indexed by
		// its character number; unlisted drivers keep their current state.
		for( int i=0; i<recvData.charactersCount; ++i )
		{
			CRSystem.instance.driver[recvData.characterNo(i)].characterNo = (CRSystem.eDriverType)recvData.characterNo(i);
			CRSystem.instance.driver[recvData.characterNo(i)].haveDriver = true;
			CRSystem.instance.driver[recvData.characterNo(i)].isSelect = recvData.isSelected(i);
		}
		
		// The current selection is read back and applied again so CRSystem acts on the flags just
		// loaded.
		CRSystem.eDriverType type = CRSystem.instance.GetSelectDriver();
		CRSystem.instance.SelectDriver(type);

		SetDriverState();
	}
	
	private void GetDriverListFailServer()
	{
		Loading.ReleaseObject();
	}

	public void SetDriverState()
	{
		// Walks every driver type; if there are fewer checkboxes than types, it logs, breaks into
		// the debugger and stops, so later slots stay untouched.
		for( int i=0; i<(int)CRSystem.eDriverType.MAX_COUNT_DIRVER; ++i )
		{
			if( driverCheck.Length <= i )
			{
				Debug.LogError("Not Ready DriverCheckUI");
				Debug.DebugBreak();
				break;
			}

			// Every box is cleared first, so only the selected owned driver ends up checked.
			driverCheck[i].isChecked = false;

			if( CRSystem.instance.driver[i].haveDriver == false )
			{
				NGUITools.SetActive(costInfo[i], true);
				// Label keys are the slot index plus a suffix, so slot 3 uses "3_Driver_Label".
				string key = i + "_Driver_Label";
				local.SetLabelActive(key, false);
			}
			else
			{
				NGUITools.SetActive(costInfo[i], false);
				string key = i + "_Driver_Label";
				Debug.Log(key);
				local.SetLabelActive(key, true);

				if( CRSystem.instance.driver[i].isSelect == true )
				{
					local.SetLocalize(key, "EuipIng", new object[0]);
					driverCheck[i].isChecked = true;
					mainMenu.SetChangeDriverIcon(CRSystem.instance.driver[i].characterNo);
				}
				else
				{
					local.SetLocalize(key, "CharEuip", new object[0]);
				}
			}
		}
	}

	private void OnChoiceDriver_0()
	{
		this.choiceDriver = CRSystem.eDriverType.Driver_1;
		OnBuyDriver();
	}
	
	private void OnChoiceDriver_1()
	{
		this.choiceDriver = CRSystem.eDriverType.Driver_2;
		OnBuyDriver();
	}

	private void OnChoiceDriver_2()
	{
		this.choiceDriver = CRSystem.eDriverType.Driver_3;
		OnBuyDriver();
	}

	private void OnChoiceDriver_3()
	{
		this.choiceDriver = CRSystem.eDriverType.Driver_4;
		OnBuyDriver();
	}

	private void OnChoiceDriver_4()
	{
		this.choiceDriver = CRSystem.eDriverType.Driver_5;
		OnBuyDriver();
	}

	private void OnChoiceDriver_5()
	{
		this.choiceDriver = CRSystem.eDriverType.Driver_6;
		OnBuyDriver();
	}

	private void OnChoiceDriver_6()
	{
		this.choiceDriver = CRSystem.eDriverType.Driver_7;
		OnBuyDriver();
	}

	private void OnChoiceDriver_7()
	{
		this.choiceDriver = CRSystem.eDriverType.Driver_8;
		OnBuyDriver();
	}

	private void OnBuyDriver()
	{
		// An owned driver is selected through the server; its stored characterNo is written back
		// to choiceDriver so the reply handler indexes the same entry.
		if( CRSystem.instance.driver[(int)this.choiceDriver].haveDriver )
		{
			int _charIdx = (int)CRSystem.instance.driver[(int)choiceDriver].characterNo;
			this.choiceDriver = (CRSystem.eDriverType)_charIdx;
			StartCoroutine(this.RequestSelectCharacter(_charIdx));
			
		}
		else
		{
			string key = (int)this.choiceDriver + "_DriverCost_Label";
			UILabel label = this.local.GetLabel(key);
			
			if( label == null )
			{
				Debug.LogError("[DriverMain::OnBuyDriver] Not Find label : " + key );
				Debug.Break();
				return;
			}
			
			// TryParse sets payDriver to 0 when the label text is not a number.
			int.TryParse(label.text, out this.payDriver);
			
			// With enough trophies, the confirm popup names OnBuyOk as its handler on this object
			// and shows the driver's name; otherwise its handler OnViewTrophy opens the trophy
			// shop.
			if( CRSystem.instance.myTrophy >= this.payDriver )
			{
				string nameKey = (int)this.choiceDriver + "_Name_Label";
				UILabel nameLabel = this.local.GetLabel(nameKey);
				PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyOk", null, "BuyChar", new object[]{nameLabel.text});
			}
			else
			{
				PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnViewTrophy", null, "ShortTrophy");
			}
		}
	}

	private void SelectDriverFailServer()
	{
		Debug.Log("[DriverMain::SelectDriverFailServer]");
		Loading.ReleaseObject();
	}
	
	void OnBuyOk()
	{
		StartCoroutine(this.RequestBuyCharacter((int)this.choiceDriver));
	}
	
	void OnViewTrophy()
	{
		ShopTrophy.Create(HTTP.instance.accountSeq);
		
		Debug.Log("[DriverMain::OnViewTrophy]");
	}

	private IEnumerator RequestSelectCharacter(int characterIndex)
	{
		Loading.Create();
		
		ODSelectCharacterCommand command = OANetCommand.MakeInstance<ODSelectCharacterCommand>();
		command.Init(characterIndex);

		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

		// The result is read before the command instance is destroyed, and the loading overlay is
		// released on both outcomes. A failure shows a popup keyed by the server error code.
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
				
		Loading.ReleaseObject();
		
		if( result.isSuccess )
		{
			this.SelectDriverCompleteServer();
		}
		else
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty,result.errorCode);
		}
	}

	private void SelectDriverCompleteServer()
	{
		Debug.Log("[DriverMain::SelectDriverCompelteServer]");
		
		// Marks the chosen driver as selected locally, redraws, then plays the audio on that
		// driver's object.
		CRSystem.instance.driver[(int)this.choiceDriver].characterNo = this.choiceDriver;
		CRSystem.instance.driver[(int)this.choiceDriver].isSelect = true;
		CRSystem.instance.SelectDriver( this.choiceDriver );
		
		SetDriverState();

		this.drivers[(int)this.choiceDriver].audio.Play();
	}
	
	private IEnumerator RequestBuyCharacter(int characterIndex)
	{
		Loading.Create();
		
		ODBuyCharacterCommand command = OANetCommand.MakeInstance<ODBuyCharacterCommand>();
		command.Init(characterIndex);
		
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();

		Loading.ReleaseObject();
		
		if( result.isSuccess )
		{
			this.BuyDriverCompleteServer();
		}
		else
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
		}
	}
	
	private void BuyDriverCompleteServer()
	{
		Debug.Log("[DireverMain::BuyDriverCompelteServer]");
		
		HTTP_BuyCharacter buyCharacter = (HTTP_BuyCharacter)HTTP_Recv.instance.GetRecvData("HTTP_BuyCharacter");
		
		bool _result = CRSystem.instance.SetMission(buyCharacter.missions, false);
		CRSystem.instance.SelectDriver( this.choiceDriver );
		
		SetDriverState();

		// Trophies spent is computed before myTrophy is overwritten: with 500 held and 200
		// remaining, 300 is logged.
		long value = (CRSystem.instance.myTrophy - buyCharacter.remainTrophyCnt);
		
		Generic_HTTP_Log.DriverBuy((int)this.choiceDriver, value, buyCharacter.remainTrophyCnt);
		
		CRSystem.instance.myTrophy = buyCharacter.remainTrophyCnt;
		
		this.moneyInfo.myTrophy = CRSystem.instance.myTrophy;
		
		this.payDriver = 0;
	}
}
