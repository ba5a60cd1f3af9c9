/*
 * Prepares the POST request to /user/character/random/select. Build sends the chosen character and
 * an equip flag inside a characterReq object, together with the session token and account
 * sequence.
 */
using UnityEngine;

namespace NetQuery
{
	public class SelectRandomDriver : NetQueryData
	{
		public SelectRandomDriver()
		{
			Init("/user/character/random/select", new NetRecive.SelectRandomDriver(), NetDispatcher.eHTTPMethodType.POST );
		}
		
		public void Build( int characterNum, bool isEquip )
		{
			m_QueryData.WriteObjectStart();
			m_QueryData.WritePropertyName("characterReq");
			m_QueryData.WriteObjectStart();
			Generic_HTTP.PushToken( m_QueryData );
			Generic_HTTP.PushAccuntSeq( m_QueryData );
			m_QueryData.WritePropertyName("characterNo");
			// The index is zero-based here and one-based on the wire, so index 2 is sent as
			// characterNo 3.
			m_QueryData.Write(characterNum + 1);
			m_QueryData.WritePropertyName("equip");
			m_QueryData.Write(isEquip);
			m_QueryData.WriteObjectEnd();

			m_QueryData.WriteObjectEnd();
		}
	}
}
