using UnityEngine;

/**
 * 
 */
public class Glocalization_Address : MonoBehaviour
{
    //=============================================================================

    /** 
     *  마켓 URL
     */
    public string m_MarketURLForAndroid;
    public string m_MarketURLForIOS;
    
    /// <summary>
    /// Each getter returns its inspector-set field unchanged.
    /// </summary>
    public string accepTermsURLFirst
    {
        get { return m_AccepTermsURLFirst; }
    }

    public string accepTermsURLSecond
    {
        get { return m_AccepTermsURLSecond; }
    }

    /**
    *  약관 보기 URL
    */
    public string m_AccepTermsURLFirst;
    public string m_AccepTermsURLSecond;

    public string gamePolicy
    {
        get { return m_GamePolicy; }
    }

    /**
    *  게임 운영 정책 URL
    */
    public string m_GamePolicy;

    public string gameFAQ
    {
        get { return m_GameFAQ; }
    }
    
    /**
    *  게임  FAQ URL
    */
    public string m_GameFAQ;
    
    

    /**
    *  나를 차단한 사용자 도움말 URL
    */
    public string m_BlockUserHelpURL;

    //

    /**
     *  상점 URL
     */
    public string marketURLForAndroid
    {
        get { return m_MarketURLForAndroid; }
    }

    public string marketURLForIOS
    {
        get { return m_MarketURLForIOS; }
    }

    public string blockUserHelpURL
    {
        get { return m_BlockUserHelpURL; }
    }

    /**
     *  마켓 URL
     */
    public string marketURL
    {
        // The iOS market URL on iOS devices, and the Android market URL everywhere else. It
        // also goes through the singleton, so calling it on any other instance still gives the
        // singleton's value.
        get
        {
            string url = string.Empty;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                url = Glocalization.instance.address.marketURLForIOS;
            else
            {
                url = Glocalization.instance.address.marketURLForAndroid;
            }

            return url;
        }
    }
}
