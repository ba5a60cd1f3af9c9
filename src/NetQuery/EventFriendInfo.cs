/*
 * Posts an empty JSON object, with no token or account fields, to /event/getTurboCharterInfo;
 * NetRecive.EventFriendInfo reads the single-record reply.
 */
using UnityEngine;

namespace NetQuery
{
	public class EventFriendInfo : NetQueryData
	{
	    public EventFriendInfo()
        {
			Init("/event/getTurboCharterInfo", new NetRecive.EventFriendInfo(), NetDispatcher.eHTTPMethodType.POST);
		}
		
		public void Build()
		{
			m_QueryData.WriteObjectStart();
			
			m_QueryData.WriteObjectEnd();
		}
	}
}
