/*
 * Receives server replies for a Unity client and keeps the parsed results in one long-lived
 * component. A request owner starts one of the WaitFor coroutines with its WWW and a sender
 * GameObject. The coroutine waits for the download to finish and, for most endpoints, decrypts the
 * body with an Aes built from HTTP.instance.cryptoKey and initialVector; the login, service-check
 * and notice handlers parse plain text instead. It then wraps the text in a JSONObject and lets an
 * HTTP_ packet class Parse it. A successful packet is usually stored in recvData under its
 * ToString() before the sender gets a SendMessage, so the receiver can fetch it with GetRecvData
 * while handling that message. Failures go to fail messages carrying errorCode or to pop-ups, some
 * of which name UpdateURL and QuitApplication on this object as their handlers.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class Generic_HTTP_Recv : MonoBehaviour {

	/// <summary>
	/// Cache of the last parsed reply for each packet type, keyed by the packet's ToString()
	/// string. A later successful reply of the same type overwrites the entry, and entries stay
	/// until a RemoveRecvData overload drops them. A failed request leaves the old entry in place,
	/// so a reader can still see a reply from an earlier request.
	/// </summary>
	protected Hashtable	recvData = new Hashtable();
	
	/// <summary>
	/// The shared instance. baseInstance creates one only while this is still null, and later reads
	/// reuse the same component.
	/// </summary>
	protected static Generic_HTTP_Recv ms_Inst = null;
	/// <summary>
	/// Builds a new GameObject and keeps it across scene loads with DontDestroyOnLoad, so the
	/// handlers and the cached replies outlive scene changes. It then adds the requested subclass
	/// as a component and runs its Init. ms_Inst is assigned before Init runs, so an Init override
	/// that reads the static field already sees the new instance. A second call creates another
	/// object, and ms_Inst then points at the newer one.
	/// </summary>
	protected static InstanceT CreateInstance<InstanceT>() where InstanceT : Generic_HTTP_Recv
	{
        GameObject obj = new GameObject("_HTTP_Log_Object");
        DontDestroyOnLoad(obj);

		ms_Inst = (Generic_HTTP_Recv)obj.AddComponent<InstanceT>();
		ms_Inst.Init();
        
		// The as-cast cannot yield null here, because ms_Inst was just assigned a freshly added
		// InstanceT.
		return ms_Inst as InstanceT;
	}
	
	/// <summary>
	/// Lazy accessor: the first read creates an HTTP_Recv through CreateInstance, and later reads
	/// return the stored instance. If ms_Inst was first created as some other Generic_HTTP_Recv
	/// subclass that is not an HTTP_Recv, the as-cast returns null instead of throwing.
	/// </summary>
	public static HTTP_Recv baseInstance
	{
		get {
			if(ms_Inst == null) {
    			CreateInstance<HTTP_Recv>();
			}
			return ms_Inst as HTTP_Recv;
		}
	}
    
    /// <summary>
    /// Hook that CreateInstance runs once, right after the component is added. It is empty here, so
    /// subclasses override it for their own setup.
    /// </summary>
    protected virtual void Init()
    {

    }

	/// <summary>
	/// Returns the cached packet as object, or null when the key was never stored or has been
	/// removed. Callers cast the result and check it for null, as UpdateURL does with HTTP_Login. A
	/// cast to the wrong packet type throws InvalidCastException. A null key throws
	/// ArgumentNullException from Hashtable.ContainsKey.
	/// </summary>
	public object GetRecvData(string key)
	{
		if(recvData.ContainsKey(key))
		{
			return recvData[key];
		}
		
		return null;
	}
	
	/// <summary>
	/// Drops every cached reply at once. The field initializer creates recvData, so the null check
	/// only matters if a subclass sets the field to null.
	/// </summary>
	public void RemoveRecvData()
	{
		if( recvData != null)
		{
			recvData.Clear();
		} 
	}
	
	/// <summary>
	/// Drops one cached reply and ignores a key that is not present. A null key throws from
	/// ContainsKey, just as in GetRecvData.
	/// </summary>
	public void RemoveRecvData(string key)
	{
		if(recvData.ContainsKey(key)) 
		{
            recvData.Remove(key);	
		}
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
    
    /// <summary>
    /// Button handler that the update pop-ups in this class name. If a login reply is cached, it
    /// first starts a logout through Generic_HTTP.Logout with WaitForLogout as the reply handler.
    /// It then opens the Android market address from Glocalization and asks OSPlatform to quit. The
    /// logout is only started here; the method goes on to quit without waiting for the logout
    /// reply.
    /// </summary>
    void UpdateURL()
    {
        // The literal key "HTTP_Login" finds the entry that WaitForLogin writes under
        // recvLogin.ToString() only while that call returns exactly "HTTP_Login". An unexpected
        // type stored under this key would make the cast throw.
        HTTP_Login	recvLogin = (HTTP_Login)HTTP_Recv.instance.GetRecvData("HTTP_Login");
        if(recvLogin != null)
        {
            // This object is passed as the sender, but WaitForLogout never uses sender, so no
            // message comes back here.
            Generic_HTTP.Logout(gameObject, HTTP_Recv.instance.WaitForLogout);
        }

		string url = string.Empty;
		// No platform check happens here, so every platform opens this same Android market
		// address.
		url = Glocalization.instance.address.marketURLForAndroid;
		
		Application.OpenURL(url);

        OSPlatform.instance.QuitApplication();
    }

    /// <summary>
    /// Button handler that the update and network-error pop-ups name on this object. It only
    /// forwards to OSPlatform.
    /// </summary>
    void QuitApplication()
    {
        OSPlatform.instance.QuitApplication();
    }
	
	public virtual IEnumerator WaitForLogin(WWW www, GameObject sender)
	{
		// Yielding the WWW suspends the coroutine until the download completes, and the error and
		// text read below are only filled in after that.
		yield return www;
		
		// A null error means the transfer itself worked. The body can still be malformed, and the
		// try block turns that case into NetworkError.
		if(www.error == null)
		{
			try
			{
				JSONObject	reader = new JSONObject(www.text);
				HTTP_Login	recvLogin = new HTTP_Login();
				
				if(recvLogin.Parse(reader))
				{
					if(recvLogin.success)
					{
						Debug.Log("Login Success");
						
                        // Stored before the SendMessage because SendMessage runs the receiver
                        // synchronously, and LoginCompleteServer can then already read the reply
                        // through GetRecvData.
                        recvData[recvLogin.ToString()] = recvLogin;
						recvLogin.PrintData();

						sender.SendMessage("LoginCompleteServer", SendMessageOptions.DontRequireReceiver);	
					}
				}else {
					// Unlike most handlers, this one also caches the failed login, so the
					// errorCode of the last failure stays readable under the same key until a
					// later successful login overwrites it.
					Debug.Log(recvLogin.ToString() + "_Fail! Error_Code : " + recvLogin.errorCode);                
                    recvData[recvLogin.ToString()] = recvLogin;
					sender.SendMessage("FailLogin", recvLogin.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}else {
			Debug.LogError("WWW Error : " + www.error);
			
			sender.SendMessage("NetworkError",  SendMessageOptions.DontRequireReceiver);
		}	
	}

	/// <summary>
	/// Handles the Aes-decrypted logout reply. A successful logout does nothing further and is not
	/// cached. Failures and transport errors show pop-ups owned by this object instead of messaging
	/// the sender, and sender is not read anywhere in this method.
	/// </summary>
	public IEnumerator WaitForLogout(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
                // Each decrypting handler builds a fresh Aes from HTTP.instance's key and initial
                // vector, so a change to those values affects the next reply handled.
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string decryptData = aes.Decrypt(www.text);

                JSONObject      reader = new JSONObject(decryptData);
                HTTP_Logout     logout = new HTTP_Logout();
				
				if(logout.Parse(reader))
				{
					if( logout.success == true ) {
						
					}
				}
				else {
					Debug.Log(logout.ToString() + "_Fail! Error_Code : " + logout.errorCode);

                    // Error code SVC_9002 releases the Loading object first. It then opens a YesNo
                    // pop-up that targets this component with the handler names UpdateURL and
                    // QuitApplication and shows the error code as its text.
                    if (logout.errorCode == "SVC_9002") // Force Update
                    {
                        Loading.ReleaseObject();

                        PopUp pop = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", logout.errorCode);
                        pop.SetLabelSize(24, 24);
                    }
                    else {
                        // Any other error code opens a Done pop-up with a null target and empty
                        // handler names. The pop-up gets the text key NetworkError together with
                        // the error code.
                        PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "NetworkError", logout.errorCode);
                    }
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

                // Decryption, JSON and parse exceptions end in the same pop-up as a transport
                // error: a Done pop-up whose only handler is QuitApplication on this object, with
                // the NetworkErrorQuit text key.
                PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
			}			
		}else {
			Debug.LogError("WWW Error: " + www.error);
			
            PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
		}	
	}

    /// <summary>
    /// On success, the reply is stored and the sender gets WithDrawalCompleteServer.
    /// </summary>
    public IEnumerator WaitForWithdrawal(WWW www, GameObject sender)
    {
        yield return www;

        if (www.error == null)
        {
            try
            {
                // Decryption runs inside the try, so a body that Aes cannot decrypt is reported as
                // NetworkError rather than as a withdrawal failure.
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string decryptData = aes.Decrypt(www.text);

                JSONObject reader = new JSONObject(decryptData);
                HTTP_WithDrawal withdrawal = new HTTP_WithDrawal();

                // If Parse returns true but success is false, nothing is cached and neither the
                // complete nor the fail message is sent.
                if (withdrawal.Parse(reader))
                {
                    if (withdrawal.success == true)
                    {
                        recvData[withdrawal.ToString()] = withdrawal;
                        sender.SendMessage("WithDrawalCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    Debug.Log(withdrawal.ToString() + "_Fail! Error_Code : " + withdrawal.errorCode);
                    // The receiver of WithDrawalFailServer gets errorCode as the single
                    // SendMessage argument.
                    sender.SendMessage("WithDrawalFailServer", withdrawal.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);

                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Errors are reported as NetworkError, which ODCancelWithdrawalCommand receives.
    /// </summary>
    public IEnumerator WaitForCancelWithdrawal(WWW www, GameObject sender)
    {
        yield return www;

        if (www.error == null)
        {
            try
            {
                // Same decrypt-then-parse order as the withdrawal handler. The reply is parsed
                // into HTTP_CancelWithDrawal, and that packet's own ToString() key is used for
                // caching.
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string decryptData = aes.Decrypt(www.text);

                JSONObject reader = new JSONObject(decryptData);
                HTTP_CancelWithDrawal cancelWithdrawal = new HTTP_CancelWithDrawal();

                if (cancelWithdrawal.Parse(reader))
                {
                    if (cancelWithdrawal.success == true)
                    {
                        recvData[cancelWithdrawal.ToString()] = cancelWithdrawal;
                        sender.SendMessage("CancelWithDrawalCompleteServer", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else
                {
                    // The log text starts with WaitForWithdrawal, so when tracing cancel failures,
                    // search for that prefix rather than this method's name.
                    Debug.Log("WaitForWithdrawal Fail! Error_Code : " + cancelWithdrawal.errorCode);
                    // A parse failure sends CancelWithDrawalFailServer with errorCode; a true
                    // Parse with success false sends nothing.
                    sender.SendMessage("CancelWithDrawalFailServer", cancelWithdrawal.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);

                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

	/// <summary>
	/// Same decrypt-parse-cache flow as the other handlers. Transport errors and exceptions,
	/// however, send GetUserInfoNetError instead of the shared NetworkError, so a receiver can
	/// treat a failed user-info fetch apart from other network failures.
	/// </summary>
	public IEnumerator WaitForUserInfo(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{			
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_UserInfo userInfo = new HTTP_UserInfo();
				
				if(userInfo.Parse(reader))
				{
					if(userInfo.success == true)
					{
                        // Cached before GetUserInfoCompleteServer is sent, so that receiver can
                        // read the new user info through GetRecvData during the call.
                        recvData[userInfo.ToString()] = userInfo;
						userInfo.PrintData();

						sender.SendMessage("GetUserInfoCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(userInfo.ToString() + "_Fail! Error_Code : " + userInfo.errorCode);
					// The receiver of GetUserInfoFailedServer gets the server errorCode. This name
					// uses Failed, while most fail messages in this class use Fail.
					sender.SendMessage("GetUserInfoFailedServer", userInfo.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("GetUserInfoNetError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("GetUserInfoNetError", SendMessageOptions.DontRequireReceiver);
		}		
	}
	
	/// <summary>
	/// Handles the reply to a user-info update. Success caches the packet, prints it and sends
	/// UpdateUserInfoCompleteServer. A parse failure sends UpdateUserInfoFailServer with errorCode.
	/// Transport errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForUpdateUserInfo(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{			
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_UpdateUserInfo updateUserInfo = new HTTP_UpdateUserInfo();
				
				if(updateUserInfo.Parse(reader))
				{
					if(updateUserInfo.success == true)
					{
                        recvData[updateUserInfo.ToString()] = updateUserInfo;
						updateUserInfo.PrintData();

						sender.SendMessage("UpdateUserInfoCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(updateUserInfo.ToString() + "_Fail! Error_Code : " + updateUserInfo.errorCode);
					sender.SendMessage("UpdateUserInfoFailServer", updateUserInfo.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}		
	}
	
	/// <summary>
	/// Handles the CheckTire reply with a wider success rule than the other handlers. A parse
	/// failure counts as a failure only for two listed error codes; any other code is handled as if
	/// it had succeeded.
	/// </summary>
	public IEnumerator WaitForCheckTire(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{			
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_CheckTire checkTire = new HTTP_CheckTire();
				
				if(checkTire.Parse(reader))
				{
					if(checkTire.success == true)
					{
                        recvData[checkTire.ToString()] = checkTire;
						checkTire.PrintData();
						
						sender.SendMessage("CheckTireCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else if(checkTire.errorCode == "SVC_9000" || checkTire.errorCode == "SVC_9002")
				{
					Debug.Log("CheckTire Fail! Error_Code : " + checkTire.errorCode);					
					sender.SendMessage("CheckTireFailServer", checkTire.errorCode, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					//출석체크 정상 재화와 관련겡서 다른 화면으로 넘어가는 동작이 있을 수 있다.
					//실패 처리 보다는 성공처리 하도록 수정.
					recvData[checkTire.ToString()] = checkTire;
					// The failed packet is printed and then announced exactly like a successful
					// one, so the receiver cannot tell the two cases apart from the message name
					// alone.
					checkTire.PrintData();
					
					sender.SendMessage("CheckTireCompleteServer", SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}		
	}
	
	/// <summary>
	/// Handles the car-list reply. Success caches the packet, prints it and sends
	/// CarListCompleteServer. A parse failure sends CarListFailServer with errorCode. Transport
	/// errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForGetCarList(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{			
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject      reader = new JSONObject(decryptData);
				HTTP_GetCarList getCarList = new HTTP_GetCarList();
				
				if(getCarList.Parse(reader))
				{
					if(getCarList.success == true)
					{
                        recvData[getCarList.ToString()] = getCarList;
						getCarList.PrintData();
						
						sender.SendMessage("CarListCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(getCarList.ToString() + "_Fail! Error_Code : " + getCarList.errorCode);
					sender.SendMessage("CarListFailServer", getCarList.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}
	}
	
	/// <summary>
	/// Selecting a car reports nothing to sender, which this method never reads. Success only
	/// caches and prints the packet. Failures are handled here with pop-ups owned by this object.
	/// </summary>
	public IEnumerator WaitForSelectCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject  reader = new JSONObject(decryptData);
				HTTP_SelectCar selectCar = new HTTP_SelectCar();
				
				if(selectCar.Parse(reader))
				{
					if(selectCar.success == true)
					{
                        recvData[selectCar.ToString()] = selectCar;
						selectCar.PrintData();			
					}
				}
				else
				{
                    // With SVC_9002 the update pop-up opens. Any other code is only logged by the
                    // line below, with no pop-up and no message.
                    if (selectCar.errorCode == "SVC_9002") // Force Update
					{
                        Loading.ReleaseObject();

                        PopUp pop = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", selectCar.errorCode);
                        pop.SetLabelSize(24, 24);
                    }

					Debug.Log(selectCar.ToString() + "_Fail! Error_Code : " + selectCar.errorCode);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				// Exceptions and transport errors both end in the Done pop-up whose handler is
				// QuitApplication.
				PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");	
		}
	}
	
	/// <summary>
	/// Handles the upgrade reply. Success caches the packet and sends UpgradeCompleteServer.
	/// Failures do not reach sender; they show pop-ups instead. On exceptions and transport errors,
	/// Loading.ReleaseObject runs before the pop-up that ends in QuitApplication.
	/// </summary>
	public IEnumerator WaitForUpgradeCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject  reader = new JSONObject(decryptData);
				HTTP_UpgradeCar upgradeCar = new HTTP_UpgradeCar();
				
				if(upgradeCar.Parse(reader))
				{
					if(upgradeCar.success == true)
					{
                        recvData[upgradeCar.ToString()] = upgradeCar;
						upgradeCar.PrintData();

						sender.SendMessage("UpgradeCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(upgradeCar.ToString() + "_Fail! Error_Code : " + upgradeCar.errorCode);

                    if (upgradeCar.errorCode == "SVC_9002") // Force Update
                    {
                        Loading.ReleaseObject();

                        PopUp pop = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", upgradeCar.errorCode);
                        pop.SetLabelSize(24, 24);
                    }
                    else {
                        // Codes other than SVC_9002 show the error code itself as the Done
                        // pop-up's text, with no target and no handler names. The label size is
                        // set to 24 in both directions, as in the update pop-up.
                        PopUp pop = PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, upgradeCar.errorCode.ToString());                        
                        pop.SetLabelSize(24, 24);
                    }
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

                // Exceptions release the Loading object before the quitting pop-up, as the
                // transport-error branch below also does.
                Loading.ReleaseObject();

                PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

            Loading.ReleaseObject();
			
			PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
		}
	}

	/// <summary>
	/// Handles the tuning reply. Success caches the packet and sends TuneCompleteServer. A parse
	/// failure sends TuneFailServer with errorCode. Transport errors and exceptions send
	/// NetworkError.
	/// </summary>
	public IEnumerator WaitForTuneCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject  reader = new JSONObject(decryptData);
				HTTP_TuneCar tuneCar = new HTTP_TuneCar();
				
				if(tuneCar.Parse(reader))
				{
					if(tuneCar.success == true)
					{
                        recvData[tuneCar.ToString()] = tuneCar;
						// Here the sender is notified before PrintData. Because SendMessage runs
						// the receiver synchronously, that receiver finishes before the packet is
						// printed.
						sender.SendMessage("TuneCompleteServer", SendMessageOptions.DontRequireReceiver);

						tuneCar.PrintData();
					}
				}
				else
				{
					Debug.Log(tuneCar.ToString() + "_Fail! Error_Code : " + tuneCar.errorCode);
					sender.SendMessage("TuneFailServer", tuneCar.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}
	}
	
	/// <summary>
	/// Handles the character-list reply. Success caches the packet and sends
	/// GetCharacterListCompleteServer. A parse failure sends GetCharacterListFailServer with
	/// errorCode. Transport errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForGetCharacterList(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_GetCharacterList  getCha = new HTTP_GetCharacterList();
				
				if(getCha.Parse(reader))
				{
					if(getCha.success == true)
					{
                        recvData[getCha.ToString()] = getCha;
						getCha.PrintData();
	
						sender.SendMessage("GetCharacterListCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(getCha.ToString() + "_Fail! Error_Code : " + getCha.errorCode);
					sender.SendMessage("GetCharacterListFailServer", getCha.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}		
	}
	
	/// <summary>
	/// Handles the character-selection reply. Success caches the packet and notifies with
	/// SelectDriverCompleteServer, and failures use SelectDriverFailServer. Receivers must use
	/// these Driver names even though the packet type is HTTP_SelectCharacter.
	/// </summary>
	public IEnumerator WaitForSelectCharacter(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject  reader = new JSONObject(decryptData);
				HTTP_SelectCharacter selectCha = new HTTP_SelectCharacter();
				
				if(selectCha.Parse(reader))
				{
					if(selectCha.success == true)
					{
                        recvData[selectCha.ToString()] = selectCha;
						selectCha.PrintData();

						sender.SendMessage("SelectDriverCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(selectCha.ToString() + "_Fail! Error_Code : " + selectCha.errorCode);
					sender.SendMessage("SelectDriverFailServer", selectCha.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}		
	}
	
	/// <summary>
	/// Parses the trophy-list reply as HTTP_TradeBuyValueList and caches it under
	/// tradebuyvalue.ToString(). Readers must look it up with that packet's key, not with a
	/// trophy-named one. Success sends CompleteTradeTrophyList, and a parse failure sends
	/// FailTradeTrophyList with errorCode.
	/// </summary>
	public IEnumerator WaitForTradeTrophyList(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject  reader = new JSONObject(decryptData);
				HTTP_TradeBuyValueList tradebuyvalue = new HTTP_TradeBuyValueList();
				
				if(tradebuyvalue.Parse(reader))
				{
					if(tradebuyvalue.success == true)
					{
                        recvData[tradebuyvalue.ToString()] = tradebuyvalue;
						tradebuyvalue.PrintData();

						sender.SendMessage("CompleteTradeTrophyList", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(tradebuyvalue.ToString() + "_Fail! Error_Code : " + tradebuyvalue.errorCode);
					sender.SendMessage("FailTradeTrophyList", tradebuyvalue.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}			
	}

	/// <summary>
	/// Handles the trade-purchase reply. Success caches the HTTP_TradeBuy packet and sends
	/// TradeBuyCarCompleteServer. A parse failure sends TradeBuyCarFailServer with errorCode.
	/// Transport errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForTradeBuyCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject  reader = new JSONObject(decryptData);
				HTTP_TradeBuy tradebuy = new HTTP_TradeBuy();
				
				if(tradebuy.Parse(reader))
				{
					if(tradebuy.success == true)
					{
                        recvData[tradebuy.ToString()] = tradebuy;
						tradebuy.PrintData();
						
						sender.SendMessage("TradeBuyCarCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(tradebuy.ToString() + "_Fail! Error_Code : " + tradebuy.errorCode);
					sender.SendMessage("TradeBuyCarFailServer", tradebuy.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}			
	}	
	
	/// <summary>
	/// Handles the unlock-purchase reply. Success caches the HTTP_UnlockBuy packet and sends
	/// UnlockBuyCompleteServer. A parse failure sends UnlockBuyFailServer with errorCode. Transport
	/// errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForUnlockBuyCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject  reader = new JSONObject(decryptData);
				HTTP_UnlockBuy unlockbuy = new HTTP_UnlockBuy();
				
				if(unlockbuy.Parse(reader))
				{
					if(unlockbuy.success == true)
					{
                        recvData[unlockbuy.ToString()] = unlockbuy;
						unlockbuy.PrintData();
		
						sender.SendMessage("UnlockBuyCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(unlockbuy.ToString() + "_Fail! Error_Code : " + unlockbuy.errorCode);
					sender.SendMessage("UnlockBuyFailServer", unlockbuy.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}			
	}
	
	/// <summary>
	/// Handles the game-start reply. Success caches the packet and sends GameStartCompleteServer,
	/// so the receiver can read the start data through GetRecvData. A parse failure sends
	/// GameStartFailServer with errorCode.
	/// </summary>
	public IEnumerator WaitForGameStart(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject  reader = new JSONObject(decryptData);
				HTTP_GameStart gameStart = new HTTP_GameStart();
				
				if(gameStart.Parse(reader))
				{
					if(gameStart.success == true)
					{
                        recvData[gameStart.ToString()] = gameStart;
						gameStart.PrintData();
	
						sender.SendMessage("GameStartCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(gameStart.ToString() + "_Fail! Error_Code : " + gameStart.errorCode);
					sender.SendMessage("GameStartFailServer", gameStart.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}		
	}
	
	/// <summary>
	/// Handles the game-finish reply. Success caches the packet and sends GameEndCompleteServer,
	/// and a parse failure sends GameEndFailServer. The message names use End while the packet type
	/// uses Finish.
	/// </summary>
	public IEnumerator WaitForGameFinish(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_GameFinish gameFinish = new HTTP_GameFinish();
				
				if(gameFinish.Parse(reader))
				{
					if(gameFinish.success == true)
					{
                        recvData[gameFinish.ToString()] = gameFinish;
						gameFinish.PrintData();
                        sender.SendMessage("GameEndCompleteServer", SendMessageOptions.DontRequireReceiver);

					}
				}
				else
				{
					Debug.Log(gameFinish.ToString() + "_Fail! Error_Code : " + gameFinish.errorCode);
					sender.SendMessage("GameEndFailServer", gameFinish.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			// Transport errors here are logged with Debug.Log rather than Debug.LogError and are
			// tagged with the method name. They still send NetworkError to the sender.
			Debug.Log("WWW Error(WaitForGameFinish): " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}	
	}
	
	/// <summary>
	/// Handles the item-use reply. Success caches the packet and sends UseItemCompleteServer. A
	/// parse failure sends UseItemFailServer with errorCode. Transport errors and exceptions send
	/// NetworkError.
	/// </summary>
	public IEnumerator WaitForUseItem(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{			
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_UseItem useItem = new HTTP_UseItem();
				
				if(useItem.Parse(reader))
				{
					if(useItem.success == true)
					{
                        recvData[useItem.ToString()] = useItem;
						useItem.PrintData();

						sender.SendMessage("UseItemCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(useItem.ToString() + "_Fail! Error_Code : " + useItem.errorCode);
					sender.SendMessage("UseItemFailServer", useItem.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}		
	}
	
	/// <summary>
	/// Handles the rank reply. Success caches the packet and sends GetRankComplelte, and a parse
	/// failure sends FailedGetRank with errorCode. SendMessage matches methods by exact string, so
	/// receivers must use these spellings.
	/// </summary>
	public IEnumerator WaitForGetRank(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{	
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);

                JSONObject reader = new JSONObject(decryptData);
				HTTP_GetRank rank = new HTTP_GetRank();
				
				if(rank.Parse(reader))
				{
					if(rank.success == true)
					{
                        recvData[rank.ToString()] = rank;
						rank.PrintData();

						sender.SendMessage("GetRankComplelte", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(rank.ToString() + "_Fail! Error_Code : " + rank.errorCode);
					sender.SendMessage("FailedGetRank", rank.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);		
		}
	}

    /// <summary>
    /// Handles the previous-rank reply. Unlike most handlers, it never checks the success flag: any
    /// packet whose Parse returns true is cached and announced with PrevRankComplelteServer. A
    /// false Parse sends PrevRankFailServer.
    /// </summary>
    public IEnumerator WaitForGetPrevRank(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{	Debug.Log("LastWeek Debuging  : www.error not null" );
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
                JSONObject  reader = new JSONObject(decryptData);
				HTTP_PrevRank prevRank = new HTTP_PrevRank();
				
				if(prevRank.Parse(reader))
				{Debug.Log("LastWeek Debuging  : parse success" );
					recvData[prevRank.ToString()] = prevRank;
					prevRank.PrintData();
					
					sender.SendMessage("PrevRankComplelteServer", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					Debug.Log(prevRank.ToString() + "_Fail! Error_Code : " + prevRank.errorCode);
					sender.SendMessage("PrevRankFailServer", prevRank.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);		
		}
	}
    /// <summary>
    /// Handles the previous-rank reward reply. Like the previous-rank handler, it gates only on
    /// Parse: a true result caches the packet and sends PrevRankRewardComplelteServer whatever
    /// success holds, and a false result sends PrevRankRewardFailServer.
    /// </summary>
    public IEnumerator WaitForGetPrevRankReward(WWW www, GameObject sender)
    {
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string decryptData = aes.Decrypt(www.text);

                JSONObject reader = new JSONObject(decryptData);
                HTTP_GetPrevRankReward rank = new HTTP_GetPrevRankReward();

                if (rank.Parse(reader))
                {
                    recvData[rank.ToString()] = rank;
                    rank.PrintData();

                    sender.SendMessage("PrevRankRewardComplelteServer", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    Debug.Log(rank.ToString() + "_Fail! Error_Code : " + rank.errorCode);
                    sender.SendMessage("PrevRankRewardFailServer", rank.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);

                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }    
    
    /// <summary>
    /// Handles the reply to buying a usable item. Success caches the packet and sends
    /// BuyUseItemCompleteServer. A parse failure sends BuyUseItemFailServer with errorCode.
    /// Transport errors and exceptions send NetworkError.
    /// </summary>
    public IEnumerator WaitForBuyUseItem(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);

                JSONObject reader = new JSONObject(decryptData);
				HTTP_BuyUseItem buyUseItem = new HTTP_BuyUseItem();
				
				if(buyUseItem.Parse(reader))
				{
					if(buyUseItem.success == true)
					{                    
                        recvData[buyUseItem.ToString()] = buyUseItem;
						buyUseItem.PrintData();

						sender.SendMessage("BuyUseItemCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(buyUseItem.ToString() + "_Fail! Error_Code : " + buyUseItem.errorCode);

					sender.SendMessage("BuyUseItemFailServer", buyUseItem.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}	
	}
	
	/// <summary>
	/// Handles the item-purchase reply. The messages are BuyItemCompleteSever and BuyItemFailSever,
	/// spelled with Sever. Receivers must define methods with exactly these names, or SendMessage
	/// finds nothing; DontRequireReceiver then keeps that silent.
	/// </summary>
	public IEnumerator WaitForBuyItem(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_BuyItem buyItem = new HTTP_BuyItem();
				
				if(buyItem.Parse(reader))
				{
					if(buyItem.success == true)
					{
                        recvData[buyItem.ToString()] = buyItem;
						buyItem.PrintData();
		
						sender.SendMessage("BuyItemCompleteSever", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(buyItem.ToString() + "_Fail! Error_Code : " + buyItem.errorCode);

					sender.SendMessage("BuyItemFailSever", buyItem.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}		
	}
	
	/// <summary>
	/// Handles the tool-box rebuy reply. Success caches the packet and sends
	/// ReBuyToolBoxCompleteServer. A parse failure sends ReBuyToolBoxFailServer with errorCode.
	/// Transport errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForReBuyToolBox(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_ReBuyToolBox reBuy = new HTTP_ReBuyToolBox();
				
				if(reBuy.Parse(reader))
				{
					if(reBuy.success == true)
					{
                        recvData[reBuy.ToString()] = reBuy;
						reBuy.PrintData();

						sender.SendMessage("ReBuyToolBoxCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(reBuy.ToString() + "_Fail! Error_Code : " + reBuy.errorCode);

					sender.SendMessage("ReBuyToolBoxFailServer", reBuy.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}			
	}
	
	/// <summary>
	/// Handles the item-list reply. Its network failures send GetItemListNetError instead of
	/// NetworkError, so a receiver can treat a failed item-list fetch apart from other network
	/// failures. Success and parse failure follow the usual complete and fail messages.
	/// </summary>
	public IEnumerator WaitForGetItemList(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{			
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_GetItemList getItem = new HTTP_GetItemList();
				
				if(getItem.Parse(reader))
				{
					if(getItem.success == true)
					{
                        recvData[getItem.ToString()] = getItem;
						getItem.PrintData();

						sender.SendMessage("GetItemListCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(getItem.ToString() + "_Fail! Error_Code : " + getItem.errorCode);
					sender.SendMessage("GetItemListFailServer", getItem.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("GetItemListNetError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("GetItemListNetError", SendMessageOptions.DontRequireReceiver);	
		}		
	}	
	
	/// <summary>
	/// Handles the character-purchase reply. It notifies with BuyDriverCompleteServer and
	/// BuyDriverFailServer, the Driver names used for character messages elsewhere in this class.
	/// Transport errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForBuyCharacter(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_BuyCharacter buyCha = new HTTP_BuyCharacter();
				
				if(buyCha.Parse(reader))
				{
					if(buyCha.success == true)
					{
                        recvData[buyCha.ToString()] = buyCha;
						buyCha.PrintData();

						sender.SendMessage("BuyDriverCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(buyCha.ToString() + "_Fail! Error_Code : " + buyCha.errorCode);
					sender.SendMessage("BuyDriverFailServer", buyCha.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}		
	}
	
	/// <summary>
	/// Handles the car-purchase reply. Success caches the HTTP_BuyCar packet and sends
	/// BuyCarCompleteServer. A parse failure sends BuyCarFailServer with errorCode. Transport
	/// errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForBuyCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{												
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_BuyCar buyCar = new HTTP_BuyCar();
				
				if(buyCar.Parse(reader))
				{
					if(buyCar.success == true)
					{
                        recvData[buyCar.ToString()] = buyCar;
						buyCar.PrintData();
		
						sender.SendMessage("BuyCarCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(buyCar.ToString() + "_Fail! Error_Code : " + buyCar.errorCode);
					sender.SendMessage("BuyCarFailServer", buyCar.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}				
	}
	
	/// <summary>
	/// Handles the HTTP_GotYa reply; callers must start it by the name WairForGotYa_EventCar
	/// exactly. Success sends BuyCarGotyaCompleteServer, and a parse failure sends
	/// BuyCarGotyaFailServer.
	/// </summary>
	public IEnumerator WairForGotYa_EventCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				// The Loading object is released as soon as the transfer succeeds and before
				// decryption, so the release also happens when parsing later throws. The
				// transport-error branch does not release it.
				Loading.ReleaseObject();

				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_GotYa goYaEventCar = new HTTP_GotYa();
				
				if(goYaEventCar.Parse(reader))
				{
					if(goYaEventCar.success == true)
					{
                        recvData[goYaEventCar.ToString()] = goYaEventCar;
						goYaEventCar.PrintData();
		
						sender.SendMessage("BuyCarGotyaCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(goYaEventCar.ToString() + "_Fail! Error_Code : " + goYaEventCar.errorCode);

					sender.SendMessage("BuyCarGotyaFailServer", goYaEventCar.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}		
	}
	
	/// <summary>
	/// Handles the reply to sending a gift. Success caches the packet and sends
	/// SendGiftCompleteServer. A parse failure sends SendGiftFailServer with errorCode. Transport
	/// errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForSendGiftTire(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_SendGiftTire gift = new HTTP_SendGiftTire();

				if(gift.Parse(reader))
				{
					if(gift.success == true)
					{
                        recvData[gift.ToString()] = gift;
						gift.PrintData();
		
						sender.SendMessage("SendGiftCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(gift.ToString() + "_Fail! Error_Code : " + gift.errorCode);
					sender.SendMessage("SendGiftFailServer", gift.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}		
	}

	/// <summary>
	/// Handles the gift-list reply. Success caches the HTTP_GetGiftList packet and sends
	/// GiftListCompleteServer, so the receiver can read the list through GetRecvData. A parse
	/// failure sends GiftListFailServer with errorCode.
	/// </summary>
	public IEnumerator WaitForGiftList(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{			
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_GetGiftList gift = new HTTP_GetGiftList();
				
				if(gift.Parse(reader))
				{
					if(gift.success == true)
					{
                        recvData[gift.ToString()] = gift;
						gift.PrintData();

						sender.SendMessage("GiftListCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(gift.ToString() + "_Fail! Error_Code : " + gift.errorCode);
					sender.SendMessage("GiftListFailServer", gift.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}		
	}
	
	/// <summary>
	/// Handles the reply to receiving all gifts at once. Success caches the packet and sends
	/// RecvAllGiftCompleteServer. A parse failure sends RecvAllGiftFailServer with errorCode.
	/// Transport errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForRecvAllGiftTire(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{			
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_RecvAllGiftTire gift = new HTTP_RecvAllGiftTire();
				
				if(gift.Parse(reader))
				{
					if(gift.success == true)
					{
                        recvData[gift.ToString()] = gift;
						gift.PrintData();

						sender.SendMessage("RecvAllGiftCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(gift.ToString() + "_Fail! Error_Code : " + gift.errorCode);
					sender.SendMessage("RecvAllGiftFailServer", gift.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}				
	}
	
	/// <summary>
	/// Handles the reply to receiving a single gift. It is parsed as HTTP_RecvGiftTire, which is a
	/// different type from the receive-all packet, so it gets its own ToString() key. Success sends
	/// RecvGiftCompleteServer, and a parse failure sends RecvGiftFailServer.
	/// </summary>
	public IEnumerator WaitForRecvGift(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{	
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_RecvGiftTire gift = new HTTP_RecvGiftTire();
				
				if(gift.Parse(reader))
				{
					if(gift.success == true)
					{
                        recvData[gift.ToString()] = gift;
						gift.PrintData();

						sender.SendMessage("RecvGiftCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(gift.ToString() + "_Fail! Error_Code : " + gift.errorCode);
					sender.SendMessage("RecvGiftFailServer", gift.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}				
	}	
	
	/// <summary>
	/// Handles the invite-list reply. Success caches the packet and sends InviteListCompleteServer.
	/// A parse failure sends InviteListFailerver, and receivers must match that exact spelling.
	/// </summary>
	public IEnumerator WaitForInviteList(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_InviteList list = new HTTP_InviteList();
				
				if(list.Parse(reader))
				{
					if(list.success == true)
					{
                        recvData[list.ToString()] = list;
						list.PrintData();

						sender.SendMessage("InviteListCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(list.ToString() + "_Fail! Error_Code : " + list.errorCode);
					
					sender.SendMessage("InviteListFailerver", list.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}		
	}
	
	/// <summary>
	/// Handles the invite reply. Network failures send InviteRecvNetError rather than NetworkError.
	/// Success sends InviteRecvCompleteServer, and a parse failure sends InviteRecvFailServer with
	/// errorCode.
	/// </summary>
	public IEnumerator WaitForInvite(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_Invite invite = new HTTP_Invite();
				
				if(invite.Parse(reader))
				{
					if(invite.success == true)
					{
                        recvData[invite.ToString()] = invite;
						invite.PrintData();

						sender.SendMessage("InviteRecvCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(invite.ToString() + "_Fail! Error_Code : " + invite.errorCode);
	
					sender.SendMessage("InviteRecvFailServer", invite.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e) {
				Debug.LogError(e);

				sender.SendMessage("InviteRecvNetError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);
			
			sender.SendMessage("InviteRecvNetError", SendMessageOptions.DontRequireReceiver);	
		}		
	}
	
	/// <summary>
	/// Handles the gift-permission setting reply. Success caches the HTTP_AbleGiftSetting packet
	/// and sends GiftAbleCompleteServer. A parse failure sends GiftAbleFailServer with errorCode.
	/// Transport errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForAbleGiftSetting(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);

                JSONObject reader = new JSONObject(decryptData);
				HTTP_AbleGiftSetting able = new HTTP_AbleGiftSetting();
				
				if(able.Parse(reader))
				{
					if(able.success == true)
					{
                        recvData[able.ToString()] = able;
						able.PrintData();

						sender.SendMessage("GiftAbleCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(able.ToString() + "_Fail! Error_Code : " + able.errorCode);
					
					sender.SendMessage("GiftAbleFailServer", able.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);		
		}
	}
	
	/// <summary>
	/// Handles the privacy-agreement setting reply. Success caches the HTTP_AblePrivacyAgree packet
	/// and sends PrivacyAgreeCompleteServer. A parse failure sends PrivacyAgreeFailServer with
	/// errorCode. Transport errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForPrivacyAgreeSetting(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_AblePrivacyAgree able = new HTTP_AblePrivacyAgree();
				
				if(able.Parse(reader))
				{
					if(able.success == true)
					{
                        recvData[able.ToString()] = able;
						able.PrintData();

						sender.SendMessage("PrivacyAgreeCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(able.ToString() + "_Fail! Error_Code : " + able.errorCode);

					sender.SendMessage("PrivacyAgreeFailServer", able.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);		
		}
	}
	
	/// <summary>
	/// Handles the HTTP_BoastAble reply; callers start it by the name WatitForBoastAble exactly.
	/// Success caches the packet and sends BoastAbleCompleteServer, and a parse failure sends
	/// BoastAbleFailServer with errorCode.
	/// </summary>
	public IEnumerator WatitForBoastAble(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_BoastAble able = new HTTP_BoastAble();
				
				if(able.Parse(reader))
				{
					if(able.success == true)
					{
                        recvData[able.ToString()] = able;
						able.PrintData();

						sender.SendMessage("BoastAbleCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(able.ToString() + "_Fail! Error_Code : " + able.errorCode);

					sender.SendMessage("BoastAbleFailServer", able.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);		
		}
	}
		
	/// <summary>
	/// Handles the service-check reply, which is read as plain JSON with no Aes step, like the
	/// login reply. A successful check is printed and announced but not cached, so GetRecvData has
	/// nothing for it unless another code path stores one.
	/// </summary>
	public IEnumerator WaitForCheckService(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				JSONObject      reader = new JSONObject(www.text);
				// The whole parsed JSON is logged before Parse runs, so the raw reply appears in
				// the log even when parsing later fails.
				Debug.Log("CheckService : " + reader);
				HTTP_CheckService checkService = new HTTP_CheckService();

				if(checkService.Parse(reader))
				{
					if(checkService.success == true)
					{
						checkService.PrintData();

						sender.SendMessage("CompleteCheckService", SendMessageOptions.DontRequireReceiver);
						Debug.Log(checkService.ToString() + "Success!");
					}
				}
				else
				{
					Debug.Log(checkService.ToString() + "_Fail! Error_Code : " + checkService.errorCode);
					sender.SendMessage("FailCheckService", checkService.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}			
	}
	
	/// <summary>
	/// Handles the notice reply, which is also read as plain JSON. A successful notice is cached
	/// but not printed, then announced with CompleteNoticeService. A parse failure sends FailNotice
	/// with errorCode.
	/// </summary>
	public IEnumerator WaitForCheckNotice(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				JSONObject		reader = new JSONObject(www.text);
				HTTP_CheckNotice	checkNotice = new HTTP_CheckNotice();

				if(checkNotice.Parse(reader))
				{
					if(checkNotice.success == true)
					{
                        recvData[checkNotice.ToString()] = checkNotice;

						sender.SendMessage("CompleteNoticeService", SendMessageOptions.DontRequireReceiver);
						Debug.Log(checkNotice.ToString() + "Success!");
					}
				}
				else
				{
					Debug.Log(checkNotice.ToString() + "_Fail! Error_Code : " + checkNotice.errorCode);
					sender.SendMessage("FailNotice", checkNotice.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);	
		}			
	}
	
	/// <summary>
	/// Handles the gold-exchange reply. Success caches the HTTP_ExchangeGold packet and sends
	/// ExchangeGoldCompleteServer. A parse failure sends ExchangeGoldFailServer with errorCode.
	/// Transport errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForExchangeGold(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject      reader = new JSONObject(decryptData);
				HTTP_ExchangeGold exchange = new HTTP_ExchangeGold();
				
				if(exchange.Parse(reader))
				{
					if(exchange.success == true)
					{
                        recvData[exchange.ToString()] = exchange;
						exchange.PrintData();
						
						sender.SendMessage("ExchangeGoldCompleteServer", SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					Debug.Log(exchange.ToString() + "_Fail! Error_Code : " + exchange.errorCode);
					
					sender.SendMessage("ExchangeGoldFailServer", exchange.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);		
		}
	}
	
	/// <summary>
	/// Handles the tire-exchange reply. Success caches the packet, sends ExchangeTireCompleteServer
	/// and then logs the success. A parse failure sends ExchangeTireFailServer with errorCode.
	/// </summary>
	public IEnumerator WaitForExchangeTire(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject      reader = new JSONObject(decryptData);
				HTTP_ExchangeTire exchange = new HTTP_ExchangeTire();
				
				if(exchange.Parse(reader))
				{
					if(exchange.success == true)
					{
                        recvData[exchange.ToString()] = exchange;
						exchange.PrintData();
						
						sender.SendMessage("ExchangeTireCompleteServer", SendMessageOptions.DontRequireReceiver);
						Debug.Log(exchange.ToString() + "Success!");
					}
				}
				else
				{
					Debug.Log(exchange.ToString() + "_Fail! Error_Code : " + exchange.errorCode);
					sender.SendMessage("ExchangeTireFailServer", exchange.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e) {
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);		
		}
	}
	
	/// <summary>
	/// Handles the review-event reply, which is parsed as HTTP_Event and cached under that packet's
	/// key. Success sends CompleteReview, a parse failure sends FailReview, and transport errors
	/// and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForEventReview(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try	
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject      reader = new JSONObject(decryptData);
				HTTP_Event packet = new HTTP_Event();
				
				if(packet.Parse(reader))
				{
					if(packet.success == true)
					{
                        recvData[packet.ToString()] = packet;
						packet.PrintData();
						
						sender.SendMessage("CompleteReview", SendMessageOptions.DontRequireReceiver);
						Debug.Log(packet.ToString() + "Success!");
					}
				}
				else
				{
					Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
					sender.SendMessage("FailReview", packet.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Handles the versus-list reply. Success caches the packet and sends CompleteVersusListServer.
	/// Failures do not send a SendMessage from here; they show pop-ups instead. Exceptions and
	/// transport errors show the pop-up that ends in QuitApplication.
	/// </summary>
	public IEnumerator WaitForGetVersusList(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject      reader = new JSONObject(decryptData);
				HTTP_GetVersusList packet = new HTTP_GetVersusList();

				if(packet.Parse(reader))
				{
					if(packet.success == true)
					{
                        recvData[packet.ToString()] = packet;
						packet.PrintData();
						
						sender.SendMessage("CompleteVersusListServer", SendMessageOptions.DontRequireReceiver);
						Debug.Log(packet.ToString() + "Success!");
					}
				}
				else
				{                  
					Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);

                    if (packet.errorCode == "SVC_9002") // Force Update
                    {
                        Loading.ReleaseObject();

                        PopUp pop = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", packet.errorCode);
                        pop.SetLabelSize(24, 24);
                    }
                    else {
                        // For codes other than SVC_9002, the Done pop-up targets sender with
                        // FailVersusListServer as its handler name and carries the error code as
                        // text. The sender's fail handler is therefore tied to the pop-up rather
                        // than called directly here.
                        PopUp pop = PopUp.Create(PopUp.eStyle.Done, sender, "FailVersusListServer", string.Empty, "NetworkError", packet.errorCode.ToString());
                        pop.SetLabelSize(24, 24);
                    }
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

                PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

            PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
		}
	}
	
	/// <summary>
	/// Handles the versus give-up reply. Success caches the packet and sends CompleteVersusGiveUp.
	/// Parse failures show the update pop-up for SVC_9002, or otherwise a Done pop-up on sender
	/// naming FailVersusGiveUpServer. Errors show the quitting pop-up.
	/// </summary>
	public IEnumerator WaitForVersusGiveUp(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try	
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject      reader = new JSONObject(decryptData);
				HTTP_VersusGiveUp packet = new HTTP_VersusGiveUp();
				
				if(packet.Parse(reader))
				{
					if(packet.success == true)
					{
                        recvData[packet.ToString()] = packet;
						packet.PrintData();
						
						sender.SendMessage("CompleteVersusGiveUp", SendMessageOptions.DontRequireReceiver);
						Debug.Log(packet.ToString() + "Success!");
					}
				}
				else
				{
					Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);

                    if (packet.errorCode == "SVC_9002") // Force Update
                    {
                        Loading.ReleaseObject();

                        PopUp pop = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", packet.errorCode);
                        pop.SetLabelSize(24, 24);
                    }
                    else {
                        PopUp pop = PopUp.Create(PopUp.eStyle.Done, sender, "FailVersusGiveUpServer", string.Empty, "NetworkError", packet.errorCode.ToString());
                        pop.SetLabelSize(24, 24);
                    }
                }
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

                PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

            PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
		}
	}
	
	/// <summary>
	/// Handles the versus reward reply. This is the only handler here that checks sender for null
	/// before messaging it. A null sender still gets the reward cached and printed.
	/// </summary>
	public IEnumerator WaitForVersusReward(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject      reader = new JSONObject(decryptData);
				HTTP_VersusReward packet = new HTTP_VersusReward();
				
				if(packet.Parse(reader))
				{
					if(packet.success == true)
					{
                        recvData[packet.ToString()] = packet;
						packet.PrintData();
						if( sender != null ) {
							sender.SendMessage("CompleteVersusRewardServer", SendMessageOptions.DontRequireReceiver);
						}
						Debug.Log(packet.ToString() + "Success!");
					}
				}
				else
				{
					Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);

                    if (packet.errorCode == "SVC_9002") // Force Update
                    {
                        Loading.ReleaseObject();

                        PopUp pop = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", packet.errorCode);
                        pop.SetLabelSize(24, 24);
                    }
                    else if (sender != null) {
                        PopUp pop = PopUp.Create(PopUp.eStyle.Done, sender, "FailVersusRewardServer", string.Empty, "NetworkError", packet.errorCode.ToString());
                        pop.SetLabelSize(24, 24);
                    }
                }
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

                // The exception and transport-error pop-ups target this object rather than sender,
                // so they work even when sender is null.
                PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

            PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
		}
	}
	
	/// <summary>
	/// Handles the versus availability reply. Success caches the packet and sends
	/// CompleteVersusAbleServer. Parse failures show the update pop-up for SVC_9002, or otherwise a
	/// Done pop-up on sender naming FailVersusAbleServer. Errors show the quitting pop-up.
	/// </summary>
	public IEnumerator WaitForVersusAble(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject      reader = new JSONObject(decryptData);
				HTTP_VersusAble packet = new HTTP_VersusAble();
				
				if(packet.Parse(reader))
				{
					if(packet.success == true)
					{
                        recvData[packet.ToString()] = packet;
						packet.PrintData();
						
						sender.SendMessage("CompleteVersusAbleServer", SendMessageOptions.DontRequireReceiver);
						Debug.Log(packet.ToString() + "Success!");
					}
				}
				else
				{
					Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);

                    if (packet.errorCode == "SVC_9002") // Force Update
                    {
                        Loading.ReleaseObject();

                        PopUp pop = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", packet.errorCode);
                        pop.SetLabelSize(24, 24);
                    }
                    else {
                        PopUp pop = PopUp.Create(PopUp.eStyle.Done, sender, "FailVersusAbleServer", string.Empty, "NetworkError", packet.errorCode.ToString());
                        pop.SetLabelSize(24, 24);
                    }
                }
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

                PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

            PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
		}
	}
	
	/// <summary>
	/// Handles the Grand Prix info reply. Success caches the packet and sends
	/// CompleteGrandPrixInfoServer. A parse failure sends FailGrandPrixInfoServer with errorCode,
	/// and transport errors and exceptions send NetworkError.
	/// </summary>
	public IEnumerator WaitForGrandPrixInfo(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject      reader = new JSONObject(decryptData);
				HTTP_GrandPrixInfo packet = new HTTP_GrandPrixInfo();
				
				if(packet.Parse(reader))
				{
					if(packet.success == true)
					{
                        recvData[packet.ToString()] = packet;
						packet.PrintData();
						
						sender.SendMessage("CompleteGrandPrixInfoServer", SendMessageOptions.DontRequireReceiver);
						// The Loading object is released only on success and only after the
						// CompleteGrandPrixInfoServer receiver has returned. The failure and error
						// branches of this method do not release it.
						Loading.ReleaseObject();
						Debug.Log(packet.ToString() + "Success!");
					}
				}
				else
				{
					Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
					sender.SendMessage("FailGrandPrixInfoServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e) {
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Handles the Grand Prix registration reply. Success sends CompleteGranPrixRegistServer,
	/// spelled without the d, while a parse failure sends FailGrandPrixRegistServer with the d.
	/// Receivers must match each string exactly.
	/// </summary>
	public IEnumerator WaitForGrandPrixRegist(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try	
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_GrandPrixRegist packet = new HTTP_GrandPrixRegist();
				
				if(packet.Parse(reader))
				{
					if(packet.success == true)
					{	
                        recvData[packet.ToString()] = packet;
						packet.PrintData();
						
						sender.SendMessage("CompleteGranPrixRegistServer", SendMessageOptions.DontRequireReceiver);					
						Debug.Log(packet.ToString() + "Success!");
					}
				}
				else
				{
					Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
					sender.SendMessage("FailGrandPrixRegistServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

				sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

			sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
		}
	}

    /// <summary>
    /// Handles the package-purchase reply. Success caches the HTTP_BuyPackage packet and sends
    /// CompleteBuyPackageServer. A parse failure sends FailBuyPackageServer with errorCode.
    /// Transport errors and exceptions send NetworkError.
    /// </summary>
    public IEnumerator WaitForBuyPackage(WWW www, GameObject sender)
    {
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string decryptData = aes.Decrypt(www.text);

                JSONObject reader = new JSONObject(decryptData);
                HTTP_BuyPackage packet = new HTTP_BuyPackage();

                if (packet.Parse(reader))
                {
                    if (packet.success == true)
                    {
                        recvData[packet.ToString()] = packet;
                        packet.PrintData();

                        sender.SendMessage("CompleteBuyPackageServer", SendMessageOptions.DontRequireReceiver);
                        Debug.Log(packet.ToString() + "Success!");
                    }
                }
                else
                {
                    Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    sender.SendMessage("FailBuyPackageServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);

                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Handles the class-purchase reply. Success caches the HTTP_BuyClass packet and sends
    /// CompleteBuyClassServer. A parse failure sends FailBuyClassServer with errorCode. Transport
    /// errors and exceptions send NetworkError.
    /// </summary>
    public IEnumerator WaitForBuyClass(WWW www, GameObject sender)
    {
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string decryptData = aes.Decrypt(www.text);

                JSONObject reader = new JSONObject(decryptData);
                HTTP_BuyClass packet = new HTTP_BuyClass();

                if (packet.Parse(reader))
                {
                    if (packet.success == true)
                    {
                        recvData[packet.ToString()] = packet;
                        packet.PrintData();

                        sender.SendMessage("CompleteBuyClassServer", SendMessageOptions.DontRequireReceiver);
                        Debug.Log(packet.ToString() + "Success!");
                    }
                }
                else
                {
                    Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);
                    sender.SendMessage("FailBuyClassServer", packet.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);

                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }

	/// <summary>
	/// Handles the event-car grant reply. Success caches the packet and sends
	/// CompleteGiveEventCarServer. Parse failures show pop-ups, and exceptions and transport errors
	/// show the pop-up that ends in QuitApplication.
	/// </summary>
	public IEnumerator WaitForGiveEventCar(WWW www, GameObject sender)
	{
		yield return www;
		
		if(www.error == null)
		{
			try	
			{
				Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
				string decryptData = aes.Decrypt(www.text);
				
				JSONObject reader = new JSONObject(decryptData);
				HTTP_GiveEventCar packet = new HTTP_GiveEventCar();
				if(packet.Parse(reader))
				{
					if(packet.success == true)
					{	
                        recvData[packet.ToString()] = packet;
						packet.PrintData();
						
						sender.SendMessage("CompleteGiveEventCarServer", SendMessageOptions.DontRequireReceiver);					
						Debug.Log(packet.ToString() + "Success!");
					}
				}
				else
				{
					Debug.Log(packet.ToString() + "_Fail! Error_Code : " + packet.errorCode);

					// Released before either pop-up opens, so the update pop-up and the retry
					// pop-up both appear with the Loading object already released.
					Loading.ReleaseObject();

                    if (packet.errorCode == "SVC_9002") // Force Update
                    {
                        PopUp pop = PopUp.Create(PopUp.eStyle.YesNo, gameObject, "UpdateURL", "QuitApplication", packet.errorCode);
                        pop.SetLabelSize(24, 24);
					} else {
						// OkCancel lets the user retry. The buttons call RetryGiveEventCarServer
						// or FailGiveEventCarServer on sender.
						PopUp pop = PopUp.Create(PopUp.eStyle.OkCancel, sender, "RetryGiveEventCarServer", "FailGiveEventCarServer", "NetworkError", packet.errorCode);
						pop.SetLabelSize(24, 24);
                    }
				}
			}
			catch(System.Exception e)
			{
				Debug.LogError(e);

                PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
			}
		}
		else
		{
			Debug.LogError("WWW Error: " + www.error);

            PopUp.Create(PopUp.eStyle.Done, gameObject, "QuitApplication", string.Empty, "NetworkErrorQuit");
		}
	}

    /// <summary>
    /// Handles the dormancy reward reply. Like the previous-rank handlers, it gates only on Parse:
    /// a true result caches the packet and sends OnComplateServerDormancyReward without reading
    /// success. A false result sends OnFailServerDormancyReward with errorCode.
    /// </summary>
    public IEnumerator WaitForDormancyReward(WWW www, GameObject sender)
    {
        yield return www;

        if (www.error == null)
        {
            try
            {
                Aes aes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
                string decryptData = aes.Decrypt(www.text);

                JSONObject reader = new JSONObject(decryptData);
                HTTP_DormancyReward dormancyReward = new HTTP_DormancyReward();

                if (dormancyReward.Parse(reader))
                {
                    recvData[dormancyReward.ToString()] = dormancyReward;
                    dormancyReward.PrintData();

                    sender.SendMessage("OnComplateServerDormancyReward", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    Debug.Log(dormancyReward.ToString() + "_Fail! Error_Code : " + dormancyReward.errorCode);
                    sender.SendMessage("OnFailServerDormancyReward", dormancyReward.errorCode, SendMessageOptions.DontRequireReceiver);
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);

                sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Debug.LogError("WWW Error: " + www.error);

            sender.SendMessage("NetworkError", SendMessageOptions.DontRequireReceiver);
        }
    }
}
