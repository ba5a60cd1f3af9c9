/*
 * Declares the callback that delivers a popup choice, the result object that carries the choice
 * and a parameter, and a popup base that fills in that result and sends it.
 */
using UnityEngine;


public class PopupStd
{
    // 선택했을때 결과 알림
    public delegate void ResultHandle( PopupResult Result );
}





// 공통으로 쓰는 Result
public class PopupResult
{
    public enum eResultType
    {
        Ok = 0,
        Cancel,
        Done
    }

    // 결과
    protected eResultType m_ResultType;
    public eResultType resultType
    {
        get { return m_ResultType; }
        set { m_ResultType = value; }
    }

    // 결과 파람
    protected object ResultParam;
    public object resultParam
    {
        get { return ResultParam; }
        set { ResultParam = value; }
    }
};


public class PopupBase : MonoBehaviour
{
    protected PopupStd.ResultHandle m_ResultHandle;
    // Result
    protected PopupResult m_Result = new PopupResult();

    protected void SendResult(PopupResult.eResultType ResultType, object param = null)
    {
        if (m_ResultHandle == null)
        {
            return;
        }
        // The same m_Result instance is reused on every send, so a receiver that keeps the
        // reference will see later results overwrite it.
        m_Result.resultType = ResultType;
        m_Result.resultParam = param;
        m_ResultHandle(m_Result);
    }
};
