/*
 * Describes one outgoing request: the URL, the HTTP method, the JSON query body written into a
 * LitJson JsonWriter, and the receive object that NetDispatcher fills with the response.
 * Subclasses supply these values through the protected Init.
 */
using LitJson;
using UnityEngine;

namespace NetQuery
{
    public class NetQueryData
    {
        protected string                                    m_Url               = null;
        protected NetRecive.NetReciveData                   m_NetReciveData     = null;
        /// <summary>
        /// POST unless Init says otherwise.
        /// </summary>
        protected NetDispatcher.eHTTPMethodType             m_eHTTPMethodType   = NetDispatcher.eHTTPMethodType.POST;
        protected JsonWriter                                m_QueryData         = new JsonWriter(); // 쿼리 스트링

        public NetQueryData()
	    {
    	
    	}
        
        protected void Init(string url, NetRecive.NetReciveData reciveData, NetDispatcher.eHTTPMethodType eHTTPMethodType)
        {
            m_Url = url;
            m_NetReciveData = reciveData;
            m_eHTTPMethodType = eHTTPMethodType;
        }

        public  NetRecive.NetReciveData   netReciveData { get { return m_NetReciveData; } }
        /// <summary>
        /// The JSON text written to the JsonWriter so far; NetDispatcher sends it as the request
        /// body.
        /// </summary>
        public string                   queryString { get { return m_QueryData.ToString(); } }
        public string                   url         { get { return m_Url; } }
        
        public void PrintQueryData()
        {
            Debug.Log("[QueryData][" + ToString() + "] : " + m_QueryData.ToString());
        }

        public NetDispatcher.eHTTPMethodType httpMethodType 
        {
            get { return m_eHTTPMethodType; }
        }
    }

}
