using UnityEngine;

/**
 *  서버 관련 연결 정보
 */
public class Glocalization_Server : MonoBehaviour
{
    //=============================================================================

    /**
     *  일반 통신 HTTP 서버 IP 주소
     */
    public string m_HttpServerIP;
    
    /** 
     *  SSL 통신 HTTP 서버 IP 주소
     */
    public string m_SecureHttpServerIP;
    
    /**
     *  로그 서버 IP 주소
     */
    public string m_LogServerIP;

    /**
     * 로그 게임 코드
     */
    public string m_LogGameCode;

    /**
    * 채널 코드.
    */
    public string m_ChannelCode = "003";

    /**
    * 에디터 채널 코드.
    */
    public string m_EditModeChannelCode = "002";

    //

    /**
     * 일반 통신 HTTP 서버 IP 주소
     */
    public string httpServerIP
    {
        // Each getter returns its inspector-set text unchanged.
        get { return m_HttpServerIP; }
    }

    /**
     * SSL 통신 HTTP 서버 IP 주소
     */
    public string secureHttpServerIP
    {
        get { return m_SecureHttpServerIP; }
    }

    /**
     * 로그 서버 IP 주소
     */
    public string logServerIP
    {
        get { return m_LogServerIP; }
    }

    /**
     * 로그 게임 코드
     */
    public string logGameCode
    {
        get { return m_LogGameCode; }
    }

    /// <summary>
    /// Returns only m_ChannelCode, never m_EditModeChannelCode. The "003" and "002" defaults apply
    /// only where the prefab has no saved value.
    /// </summary>
    public string channeldCode
    {
        get { return m_ChannelCode; }
    }

    //=============================================================================
}
