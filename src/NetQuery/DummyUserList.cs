/*
 * Posts an empty JSON object to /user/dummy/list/get, with no token or account fields, and parses
 * the reply with NetRecive.DummyUserList.
 */
using UnityEngine;

namespace NetQuery
{
	public class DummyUserList : NetQueryData
	{
	    public DummyUserList()
        {
			Init("/user/dummy/list/get", new NetRecive.DummyUserList(), NetDispatcher.eHTTPMethodType.POST);
		}
		
		public void Build()
		{
			m_QueryData.WriteObjectStart();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
