/*
 * Prepares the POST request to /setting/control, whose body is an empty JSON object.
 */
using UnityEngine;

namespace NetQuery
{
	public class ServerEventControl : NetQueryData
	{
		public ServerEventControl()
		{
			Init("/setting/control", new NetRecive.ServerEventControl(), NetDispatcher.eHTTPMethodType.POST );
		}

		public void Build()
		{
			m_QueryData.WriteObjectStart();
			m_QueryData.WriteObjectEnd();
		}
	}
}
