using UnityEngine;

/**
 *
 */
public class Glocalization : MonoBehaviour
{
    //-----------------------------------------------------------------------------------

    /** 
     *  클라이언트 코드
     *  시작 부분에 GetCode()로부터 클라이언트 코드를 얻어와
     *  변수에 대입하도록 한다.
     */
    public enum eClientCode
    {
        /// <summary>
        /// MaxCount is the number of codes, not a client code, and must stay last.
        /// </summary>
        Kor,		//  한국
        Inni,		//  인니
        Cn,			//  중국
        Global,		//  글로벌
        MaxCount,
    }

    /** 
     *  클라이언트 코드
     *  시작 부분에 GetCode()로부터 클라이언트 코드를 얻어와
     *  변수에 대입하도록 한다.
     */
    public eClientCode m_ClientCode;

    /** 
     *  소셜 플렛폼
     */
    public SocialPlatformDefines.eSocialPlatform m_SocialPlatform;

    /** 
     *  빌링 플렛폼
     */
    public BillingPlatformDefines.eBillingPlatform m_BillingPlatform;

    /** 
     *  안드로이드 플레이어 전용 정보들
     */
    public string m_AndroidUnityPlayerClass;

    //

    /**
     * 
     */
    public string androidUnityPlayerClass
    {
        get { return m_AndroidUnityPlayerClass; }
    }

    /**
     *
     */
    public eClientCode clientCode
    {
        get { return m_ClientCode; }
    }

    /**
     *
     */
    public SocialPlatformDefines.eSocialPlatform socialPlatform
    {
        get { return m_SocialPlatform; }
    }

    /**
     *
     */
    public BillingPlatformDefines.eBillingPlatform billingPlatform
    {
        get { return m_BillingPlatform; }
    }

    //

    protected Glocalization_Server m_Server;

    protected Glocalization_Specification m_Spec;

    protected Glocalization_System m_System;

    protected Glocalization_Address m_Address;

    /** 
     *  인스턴스
     */
    static private Glocalization ms_Instance = null;

    protected Glocalization_Option m_Option;
    
    /**
     * 
     */
    public Glocalization_Server server
    {
        get { return m_Server; }
    }

    /**
     *
     */
    public Glocalization_Specification spec
    {
        get { return m_Spec; }
    }
    
    /**
     *
     */
    public Glocalization_System system
    {
        get { return m_System; }
    }

    /**
     *
     */
    public Glocalization_Address address
    {
        get { return m_Address; }
    }

    /**
     *
     */
    public Glocalization_Option option
    {
        get { return m_Option; }
    }
    
    /** 
     *  인스턴스
     */
    static public Glocalization instance
    {
	    get	
	    {
	    	// Built lazily on first access from the Resources prefab "System/Glocalization". Any
	    	// of the five parts missing from that prefab leaves its field null.
	    	if (Glocalization.ms_Instance == null)
	    	{
			    /* 씬 전환 시 연지 않는편이 나을 수 있겠으나,
		    	 * 구글 플레이에 로그인을 시도하여 로그인 3단계 중  
		    	 * 로그인 단계 중 하나를 처리하지 못해 Holding 상태로 진입하여 제자리 걸음인 상황이 발생 함.
		    	 * 코드 해결이 방법을 찾을 때 까지 DontDestroyOnLoad 유지해도 좋을 것 같음.
		    	 */
			    GameObject obj = Instantiate(Resources.Load("System/Glocalization")) as GameObject;
			    DontDestroyOnLoad(obj);
			
			    // Set before the parts are fetched. Nothing in this getter reads ms_Instance again
			    // until the return.
			    ms_Instance = obj.GetComponent<Glocalization>();

                ms_Instance.m_Server = obj.GetComponent<Glocalization_Server>();

                ms_Instance.m_Spec = obj.GetComponent<Glocalization_Specification>();

			    ms_Instance.m_System = obj.GetComponent<Glocalization_System>();

			    ms_Instance.m_Address = obj.GetComponent<Glocalization_Address>();

			    ms_Instance.m_Option = obj.GetComponent<Glocalization_Option>();
		    }

	    	return ms_Instance;
	    }
    }

    //-----------------------------------------------------------------------------------
}
