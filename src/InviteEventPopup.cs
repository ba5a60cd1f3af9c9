using UnityEngine;
using System.Collections.Generic;

//Total 상황별관련 스프라이트 비활성화하도록.
public class InviteEventPopup : PopupBase
{
	/// <summary>
	/// Slot i must match entry i of the invite table's container order; the table may not have more
	/// entries than this array.
	/// </summary>
	public UISprite[] sprite;//0 : 5명, 1 : 15명, 2 : 25명, 3 : 35명, 4 : 50명, 5 : 80명, 6 : 120명, 7 : 200명
	public UILabel m_UIInviteCountLabel;
	
	//Static===================================================================================================
	static InviteEventPopup ms_Instance = null;
	/// <summary>
	/// This popup sits 50 units left of the parent's origin, unlike most popups here.
	/// </summary>
	public static InviteEventPopup Create(PopupStd.ResultHandle resultHandle)
	{
		ReleaseObject();
		
		GameObject cloneObj = GameObject.Instantiate(Resources.Load("UI/Prefabs/InviteEventPopup")) as GameObject;
		GameObject parentPopupObj = GameObject.FindGameObjectWithTag("Popup");
		if (parentPopupObj != null)	{
			cloneObj.transform.parent = parentPopupObj.transform;
			cloneObj.transform.localPosition = new Vector3(-50, 0, -5.0f);
			cloneObj.transform.localRotation = Quaternion.identity;
			cloneObj.transform.localScale = Vector3.one;
		}//end of if
		
		ms_Instance = cloneObj.GetComponent<InviteEventPopup>();
		ms_Instance.m_ResultHandle = resultHandle;
		
		return ms_Instance;
	}//end of Create() 	
	
	//ReleaseObject() ----------------------------------------------------------------------------------------
	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}//end of if
		
		Object.DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}//end of ReleaseObject()		
	//========================================================================================================	
	void Awake()
	{
		// Runs in Awake, so the board is filled before the first frame that shows it.
		Init(CRSystem.instance.inviteCount);
	}//end of Awake()
	
	// Use this for initialization
	void Start () 
	{	
	}//end of Start()

	public void Init(int inviteCount)
	{
		//유저보상스프라이트 활성화 비활성화
		EventInviteFriendDataBase friendCountList = EventDataBase.instance.inviteFriendDataBase;
		List<EventInviteFriendData> sortedList = friendCountList.GetContainer();
		
		// When the table has more rows than sprites, setup stops and the count label keeps its
		// prefab text.
		if (sprite.Length < sortedList.Count)
		{
			Debug.LogWarning("InviteEventPopup.Init");
			return;
		}
		for(int i = 0; i < sortedList.Count; i++)
		{
			//sortedList 테이블인원 따라 활성화 비활성화
			EventInviteFriendData searchData = sortedList[i];
			// A milestone shows when its required count is at or below the player's count; a table
			// entry of 5 with a count of 5 is lit.
			if (searchData.inviteCount <= inviteCount)
			{
				sprite[i].alpha = 1.0f;		//활성화
			}//end if
			else
			{
				sprite[i].alpha = 0.0f;		//비활성화
				
			}//end else
		}//end for				
		
		//자유초대한 인원 라벨 출력해준다.(보상개념래니 미션용 진행도)
		m_UIInviteCountLabel.text = string.Format(Localization.instance.Get("InviteCount"), inviteCount);
	}//end of Init()
	
	//OnExit()-------------------------------------------------------------------------------------------
	protected void OnExit()
	{
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}//end of OnExit()
}//end of class InviteEventPopup
