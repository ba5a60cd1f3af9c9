/*
 * Base class for a lazily created social platform singleton that tracks one request at a time.
 * Each request method records its command and stores the caller's callback, overwriting any
 * earlier one. The matching _Response method later runs CheckHack and forwards the result to that
 * stored callback. The base request methods only record this state and the token getters return
 * empty strings; the instance itself comes from the factory's CreatePlatform. When
 * Plugins.checkHack returns a non-empty string, the response is dropped and a popup whose OK
 * button reboots the application is shown instead.
 */
using UnityEngine;
using SocialPlatformResponseResult;
using SocialPlatformData;


public class SocialPlatform : ISocialPlatform, ISocialPlatformResponse
{
	static protected SocialPlatform		ms_Instance			= null;
	/// <summary>
	/// If CreatePlatform returns null, ms_Instance stays null and each later access calls the
	/// factory again.
	/// </summary>
	static			public	SocialPlatform	instance
	{
		get{	// 인스턴스가 없다면
			if( ms_Instance == null )
			{
				// 씬 초기화 코드가 플랫폼 팩토리를 통해 플랫폼 인스턴스를 초기화 했었어야 한다
				ms_Instance = SocialPlatformFactory.instance.CreatePlatform();
			}
			// 인스턴스 리턴
			return ms_Instance;	
		}
	}
	
	/// <summary>
	/// Only one callback is kept: each request method overwrites it, and every _Response method
	/// passes its result to whatever handle is stored at that moment.
	/// </summary>
	protected	ResponseHandle.Handle	m_CurrentRequestHandle = null;
	/// <summary>
	/// Bound to PopupResponseHandle in the constructor and handed to the popup that CheckHack
	/// creates.
	/// </summary>
	protected	ResponseHandle.Handle	m_PopupResponseHandle = null;
	
	public enum eCurrnetRequestCommand	{
		Command_Initialize	= 0,
		Command_Login,
		Command_Logout,
		Command_GetUserInfo,
		Command_GetAppFriends,
		Command_GetNoneAppFriends,
		Command_SendMessage,
		Command_InviteFriend,
		Command_Unregister,
		Command_SendGameScore,
		MaxCount
	};
	/// <summary>
	/// MaxCount means no request has been made yet; each request method sets the value, and no
	/// response clears it.
	/// </summary>
	protected	eCurrnetRequestCommand		m_eCurrentRequestCommand = eCurrnetRequestCommand.MaxCount;
	public		eCurrnetRequestCommand		currentRequestCommand
	{
		set{
			m_eCurrentRequestCommand = value;
		}
		get{
			return m_eCurrentRequestCommand;
		}
	}
	
	
	public SocialPlatform()
	{
		m_PopupResponseHandle = PopupResponseHandle;
	}
	
	// 초기화 =====================================================================
	public virtual void Initialize( ResponseHandle.Handle handle = null )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Initialize;
		m_CurrentRequestHandle = handle;
	
	}
	public virtual void Login( ResponseHandle.Handle handle )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Login;
		m_CurrentRequestHandle = handle;
	}
	
	public virtual void Logout( ResponseHandle.Handle handle )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Logout;
		m_CurrentRequestHandle = handle;
	}

	public virtual void GetUserInfo( ResponseHandle.Handle handle = null )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_GetUserInfo;
		m_CurrentRequestHandle = handle;
	}

	public virtual void GetAppFriends( ResponseHandle.Handle handle = null )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_GetAppFriends;
		m_CurrentRequestHandle = handle;
	}

	public virtual void GetNoneAppFriends( ResponseHandle.Handle handle = null )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_GetNoneAppFriends;
		m_CurrentRequestHandle = handle;
	}
	
	public virtual void SendMessage( ResponseHandle.Handle handle, SendMessageData param )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_SendMessage;
		m_CurrentRequestHandle = handle;
	}
	
	public virtual void InviteFriend( ResponseHandle.Handle handle, InviteFriendData param )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_InviteFriend;
		m_CurrentRequestHandle = handle;
	}
	
	public virtual void Unregister( ResponseHandle.Handle handle )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Unregister;
		m_CurrentRequestHandle = handle;
	}
	/// <summary>
	/// The base versions return string.Empty, and nothing in this class stores a token or client
	/// ID.
	/// </summary>
	public virtual string GetAssessToken()
	{
		return string.Empty;
	}
	public virtual string GetClientID()
	{
		return string.Empty;
	}
	public virtual void SendGameScore( ResponseHandle.Handle handle, long score )
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_SendGameScore;
		m_CurrentRequestHandle = handle;
	}
	// response ==============================================================================
	public virtual void Initialize_Response( ResponseResult result )
	{
		if( CheckHack() )
			return;
		DispatchResponse(result);
		
	}
	public virtual void Login_Response( ResponseResult result )
	{
		if( CheckHack() )
			return;
		DispatchResponse(result);
	}	
	
	public virtual void Logout_Response( ResponseResult result )
	{
		if( CheckHack() )
			return;
		DispatchResponse(result);
	}
	
	public virtual void GetUserInfo_Response( ResponseResult result )
	{
		if( CheckHack() )
			return;
		DispatchResponse(result);
	}
	
	public virtual void GetAppFriends_Response( ResponseResult result )
	{
		if( CheckHack() )
			return;
		// Only a successful result marks the app-friend list as received on the shared
		// SocialPlatformDataBase; the callback still runs for failures.
		if( result.isSuccess )
		{
			SocialPlatformDataBase.instance.friendDataList.isRecivedAppFriendList = true;
		}
		DispatchResponse(result);
	}

	public virtual void GetNoneAppFriends_Response( ResponseResult result )
	{
		if( CheckHack() )
			return;
		if( result.isSuccess )
		{
			SocialPlatformDataBase.instance.friendDataList.isRecivedNoneAppFriendList = true;
		}
		DispatchResponse(result);
	}
	
	public virtual void Unregister_Response( ResponseResult result )
	{
		if( CheckHack() )
			return;
		DispatchResponse(result);
	}
	
	public virtual void SendMessage_Response( ResponseResult result )
	{
		if( CheckHack() )
			return;
		DispatchResponse(result);
	}
	
	public virtual void InviteFriend_Response( ResponseResult result )
	{
		if( CheckHack() )
			return;
		DispatchResponse(result);
	}
	
	public virtual void SendGameScore_Response( ResponseResult result )
	{
		if( CheckHack() )
			return;
		DispatchResponse(result);
	}
	// ###########################################################################
	protected void DispatchResponse(ResponseResult result)
	{
		// With no stored handle the result is dropped without notice; the handle is not cleared
		// after the call, so a second response for the same request would invoke it again.
		if( m_CurrentRequestHandle == null )
			return;
		
		m_CurrentRequestHandle(result);		
		// Clearing the parameter changes only this method's local reference; the caller's object
		// is left as it was.
		result = null;
		
	}//DispatchResponse()
	
	protected bool CheckHack()
	{
		// Plugins.checkHack is called up to three times per check: once for the log, once for the
		// test and once for the popup parameter.
		Debug.Log("Plugins.checkHack() = " + Plugins.checkHack());
		// A non-empty string releases the loading UI, shows a Done-style popup carrying that
		// string, and returns true so the caller skips dispatching.
		if(Plugins.checkHack() != "")
		{
			string workCompleteParam = Plugins.checkHack();
			Loading.ReleaseObject();
			PopUp.CreateByHandle(PopUp.eStyle.Done, m_PopupResponseHandle, "OK", string.Empty, "FindHack", workCompleteParam);
			return true;
		}
		return false;
	}
	void PopupResponseHandle(ResponseResult result)
	{
		// Only an "OK" message reboots; any other popup message leaves the application running,
		// with the original response already discarded.
		PopupResultData popupResult = result.GetResultData<PopupResultData>( );	
		if( popupResult.message == "OK" )
		{
			OSPlatform.instance.RebootApplication();
		}
	}
	
}//SocialPlatform
