/*
 * Keeps one persistent tire recovery timer. Each frame it counts down the remaining seconds while
 * the player is in the lobby, below the tire cap, with the countdown on. At zero it asks the
 * server for the current tire count. The reply resets the tire counts, the remaining time and the
 * countdown flag, then refreshes a registered TireBoard. Resuming the app also triggers a server
 * check behind a loading indicator.
 */
using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour
{
    internal static Timer mInst = null;
    /// <summary>
    /// Lazily creates a "_Timer" GameObject that is kept across scene loads, so the first access
    /// from anywhere creates the single instance.
    /// </summary>
    static internal Timer instance
    {
        get
        {
            if (mInst == null)
            {
                GameObject newObject = new GameObject("_Timer");
                DontDestroyOnLoad(newObject);

                mInst = newObject.AddComponent<Timer>();
            }
            return mInst;
        }
    }

    private bool _isCountDown;
    public  bool isCountDown
    {
        get { return _isCountDown; }
        set { _isCountDown = value; }
    }

    /// <summary>
    /// Passes through to CRSystem.tireCount; the setter narrows long to int.
    /// </summary>
    public long tireCount
    {
        get 
        {
            return CRSystem.instance.tireCount; 
        }
        set { CRSystem.instance.tireCount = (int)value; }
    }

    public float _time;

    public float time
    {
        get { return _time; }
        set { _time = value; }
    }

    private float _kakaoResumeTime;

    public float kakaoResumeTime
    {
        get { return _kakaoResumeTime; }
        set { _kakaoResumeTime = value; }
    }

    public TireBoard tireBoard;

    private System.DateTime pauseTime;

    // Use this for initialization
    void Start() {
	    
	}
	
    float rankTime;

	// Update is called once per frame
	void Update () 
    {
        // Counts down only in the lobby, below the tire cap, and with the countdown turned on.
        if ((CRSystem.instance.mode == CRSystem.eMode.Lobby) && (CRSystem.instance.tireCount < CRSystem.instance.maxHaveTire) && (isCountDown == true))
        {
            time -= Time.deltaTime;
            // Mirrors the remaining time to CRSystem as whole seconds, truncated: 12.7 becomes 12.
            CRSystem.instance.tireRemainSecs = (int)_time;
            if (time < 0)
            {
                // Stops counting so no second request starts while one is pending, and resets the
                // time to the spec's recovery seconds; the server reply decides whether counting
                // restarts.
                isCountDown = false;
                time = Glocalization.instance.spec.tireRecoverySecondTime;
                StartCoroutine(CheckTire());
            }
        }
	}

    IEnumerator CheckTire()
    {
        ODCheckTireCommand command = OANetCommand.MakeInstance<ODCheckTireCommand>();
        command.Init();
        // If the result is not success, the countdown stays off, since only
        // CheckTireCompleteServer turns it back on.
        command.retryType = OANetCommand.eRetryType.WaitForSecond;
        command.retryWaitForSecond = 5.0f;
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();
        if (result.isSuccess)
        {
            CheckTireCompleteServer();
        }
    }

    public void SyncServerTireCount()
    {
        if( CRSystem.instance.tireCount < CRSystem.instance.maxHaveTire )
            StartCoroutine( CheckTire() );
    }

    void CheckTireCompleteServer()
    {
        Debug.Log("[Timer::CheckTireCompleteServer]");

        HTTP_CheckTire packet = (HTTP_CheckTire)HTTP_Recv.instance.GetRecvData("HTTP_CheckTire");

        // Computed before the counts are overwritten: a server count of 5 against a local 3 logs 2
        // recovered tires.
        long chargeTireCount = packet.tireCnt - CRSystem.instance.tireCount;
        PlayerDataBase.instance.tireCount = packet.tireCnt;
        PlayerDataBase.instance.tireRemainRecoveryTime = packet.remainTime;

        // Reads CRSystem's count and remaining seconds back into this timer; the count setter
        // writes the same value to CRSystem again.
        tireCount = CRSystem.instance.tireCount;
        time = CRSystem.instance.tireRemainSecs;

        if (tireCount < CRSystem.instance.maxHaveTire)
        {
            isCountDown = true;
        }

        if (tireBoard != null) tireBoard.ReFresh();

		Generic_HTTP_Log.TireCharge("001", chargeTireCount, 0L, CRSystem.instance.myTrophy, CRSystem.instance.tireCount);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // A pauseStatus of false means the app is resuming; the check runs only in the lobby while
        // below the cap.
        if (pauseStatus == false && CRSystem.instance.mode == CRSystem.eMode.Lobby && tireCount < CRSystem.instance.maxHaveTire)
        {
            StartCoroutine(WaitForTireCheckReq());
        }
    }

    IEnumerator WaitForTireCheckReq()
    {
        Loading.Create("");

        ODCheckTireCommand command = OANetCommand.MakeInstance<ODCheckTireCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
            CheckTireCompleteServer();
        }
    }
}
