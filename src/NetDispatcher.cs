/*
 * Lazily created, scene-persistent singleton that sends NetQueryData requests as POST with
 * UnityEngine.WWW, optionally encrypting the body with AES using HTTP.instance's key and vector.
 * DispatchSync is a coroutine that retries the same query until it succeeds, showing a retry popup
 * after each failure and waiting for the user to confirm. On success the response is decrypted and
 * parsed as JSON into the query's own receive object, which is then stored in the
 * NetDispatcherResult. DispatchAsync wraps this in a coroutine and passes the filled result to a
 * callback.
 */
using System.Collections;
using UnityEngine;
using LitJson;
using System.Text;


public class NetDispatcher : UnityEngine.MonoBehaviour
{ 
    public delegate void ResultHandle ( NetDispatcherResult result ) ;
    

    public enum eHTTPMethodType
    {
        GET,            
        POST,

        MaxCount,
    }

    protected static NetDispatcher ms_Instance = null;
    public static NetDispatcher instance
    {
        get 
        {
            // The first access creates a GameObject kept across scene loads and attaches the
            // dispatcher to it.
            if (ms_Instance == null)
            {
                GameObject newGameObject = new GameObject("NetDispatcher");
                DontDestroyOnLoad(newGameObject);

                ms_Instance = newGameObject.AddComponent<NetDispatcher>();
            }

            return ms_Instance; 
        }
    }

    /// <summary>
    /// Loops until a request succeeds; there is no retry limit, so the coroutine finishes only
    /// after a successful response.
    /// </summary>
    public IEnumerator DispatchSync(NetQuery.NetQueryData queryData, NetDispatcherResult result, bool isCrypto = true)
    {
        while (true)
        {
            queryData.PrintQueryData();
            WWW www = _MakeWWW(queryData, isCrypto);
            yield return www;

            if (www.error == null)
            {
                _WWWSuccessProcess(www, queryData, result);
            }
            else
            {
                yield return StartCoroutine(_WWWErrorProcess(www, queryData));
                // After the user confirms the popup, the same query is rebuilt and sent again.
                continue; 
            }
            break;
        }
        
    }

    public void DispatchAsync(NetQuery.NetQueryData queryData, ResultHandle resultHandle, bool isCrypto)
    {
        StartCoroutine( _DispatchAsync(queryData, resultHandle, isCrypto) );
    }

    public IEnumerator _DispatchAsync(NetQuery.NetQueryData queryData, ResultHandle resultHandle, bool isCrypto)
    {
        NetDispatcherResult result = new NetDispatcherResult();
        // The callback runs only after the retry loop in DispatchSync has ended.
        yield return StartCoroutine(DispatchSync(queryData, result, isCrypto));
        if (resultHandle != null)
        {
            resultHandle(result);
        }
    }

    protected void _WWWSuccessProcess(WWW www, NetQuery.NetQueryData queryData, NetDispatcherResult result)
    {
        // The response body is passed through AES decryption with HTTP's key and vector, whatever
        // isCrypto was for the request.
        Aes aesCrypto = new Aes( HTTP.instance.cryptoKey, HTTP.instance.initialVector);
        string responseString = aesCrypto.Decrypt( www.text );

        var jsonReader = new JSONObject(responseString);

        // The query carries its own receive object, which is filled in place and handed to the
        // result.
        NetRecive.NetReciveData reciveData = queryData.netReciveData;
        reciveData.Parse(jsonReader);
        reciveData.PrintReciveData();

        result.reciveData = reciveData;
    }

    protected IEnumerator _WWWErrorProcess(WWW www, NetQuery.NetQueryData queryData)
    {
        while (true)
        {
            Debug.LogWarning( "WWW Error: " + queryData.url + "ErrorCode: " + www.error );
            ResponseSyncReciver popupSendMessageReciver = ResponseSyncReciver.MakeInstance();
            Loading.ReleaseObject();
            // Shows an Ok popup and waits until the receiver reports the user's answer; the break
            // makes the loop run once.
            PopUp.CreateByHandle(PopUp.eStyle.Ok, popupSendMessageReciver.responseHandle, "OK", string.Empty, "RetryNetworkError");
            yield return StartCoroutine(popupSendMessageReciver.WaitForRecive());
            popupSendMessageReciver.DestroyInstance();
            break;
        }

        yield break;
    }

    protected WWW  _MakeWWW(NetQuery.NetQueryData queryData, bool isCrypto)
    {
        WWW www = null;
        if (queryData.httpMethodType == eHTTPMethodType.POST)
        {
            byte[] packetStream = null;
            packetStream = _BuildPacketStream( queryData.queryString, isCrypto);

            string postFullURL = Generic_HTTP.MakeFullURL(queryData.url);

            // Headers come from HTTP.instance.getHeader with the same isCrypto flag the body was
            // built with.
            www = new WWW(postFullURL, packetStream, HTTP.instance.getHeader(isCrypto));
        }
        else if (queryData.httpMethodType == eHTTPMethodType.GET)
        {
            Debug.LogError("eHTTPMethodType.GET 아직 미구현. 바쁜거 끝나고 구현예정.");
        }

        return www;
    }

    protected byte[] _BuildPacketStream(string queryString, bool isCrypto)
    {
        //암호화키 초기화 벡터 얻어옴.
        string  CryptokeyString = HTTP.instance.cryptoKey;
        string  InitialVector = HTTP.instance.initialVector;

        byte[] returnStreamByte = null;
        if (isCrypto)
        {
            // With an empty key or vector, the query is sent as plain UTF-8 text instead of
            // encrypted.
            if (string.IsNullOrEmpty(CryptokeyString) || string.IsNullOrEmpty(InitialVector))
            {
                isCrypto = false;
                returnStreamByte = Encoding.UTF8.GetBytes(queryString);
            }
            else
            {
                Aes aesCrypto = new Aes(CryptokeyString, InitialVector);
                string encryptString = aesCrypto.Encrypt(queryString);
                returnStreamByte = Encoding.UTF8.GetBytes(encryptString);
            }
        }
        else
        {
            returnStreamByte = Encoding.UTF8.GetBytes(queryString);
        }
        
        return returnStreamByte;
    }
}
