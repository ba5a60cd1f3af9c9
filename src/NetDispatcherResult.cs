/*
 * Carries the outcome of one dispatch: the parsed receive data, or null when none was stored.
 */
using UnityEngine;
using LitJson;

public class NetDispatcherResult
{
    protected NetRecive.NetReciveData  m_ReciveData = null;

	public NetDispatcherResult()
	{
    }

    /// <summary>
    /// isSuccess and errorCode read m_ReciveData directly, so check isNetError first.
    /// </summary>
    public bool isNetError { get { return (m_ReciveData == null ? true : false); } }

    public bool isSuccess   { get { return m_ReciveData.success;    } }
    public string errorCode { get { return m_ReciveData.errorCode;  } }

    public NetRecive.NetReciveData reciveData { get { return m_ReciveData; } set { m_ReciveData = value; } }

    /// <summary>
    /// Returns the receive data cast to T when its runtime type is T or derives from it; otherwise
    /// default(T).
    /// </summary>
    public T GetReciveData<T>()
    {
        object targetElementData = m_ReciveData;

        if (targetElementData == null)
        {
            return default(T);
        }

        if (targetElementData is T)
        {
            return (T)(targetElementData);
        }

        return default(T);
    }
}
