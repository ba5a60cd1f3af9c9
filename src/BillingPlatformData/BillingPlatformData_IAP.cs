/*
 * IAP subtypes of the request objects, adding the account token and sequence, and for initialize a
 * key and vector, which BillingPlatformFactory_IAP copies from HTTP.instance.
 */
using UnityEngine;

namespace BillingPlatformData
{
	public class InitializeData_IAP : InitializeData
	{
		#region contructor
		
		public InitializeData_IAP()
		{
			
		}
		
		#endregion
		
		#region field
		
		//request data
		protected long						m_Token;

		protected long					m_AcountSeq;


		/// <summary>
		/// Passed unchanged with the other fields to Plugins.InitializeIAP by BillingPlatform_IAP.
		/// </summary>
		protected string							m_CryptoKey;
		protected string							m_InitialVector;
		
		#endregion
		
		#region properity
		
		
		public long						token			{ get{return m_Token;} set{m_Token = value;} }
		public long						acountSeq				{ get{return m_AcountSeq;} set{ m_AcountSeq = value;} }
		
		
		public string							cryptoKey					{ get{ return m_CryptoKey;} set{ m_CryptoKey = value;} }
		public string							initialVector				{ get{ return m_InitialVector;} set{ m_InitialVector= value;} }
		
		#endregion
	}

	/// <summary>
	/// BillingPlatform_IAP casts its purchase argument to this type with as, so data built by
	/// another factory arrives there as null.
	/// </summary>
	public class PurchaseData_IAP : PurchaseData
	{
		#region contructor

		public PurchaseData_IAP()
		{
			
		}

		#endregion

		#region field

		//request data
		protected long						m_Token;
		protected long						m_AcountSeq;
		#endregion
		
		#region properity

		public long						token		{ get{return m_Token;} set{m_Token = value;} }
		public long						acountSeq			{ get{return m_AcountSeq;} set{m_AcountSeq = value;} }
		#endregion
	}

	

	//present buy
	public class PurchaseSendPresent_IAP : PurchaseSendPresentData
	{
		#region contructor
		
		public PurchaseSendPresent_IAP()
		{
			
		}
		
		#endregion
		
		#region field
		
		//request data
		protected long						m_Token;
		protected long						m_AcountSeq;
		#endregion
		
		#region properity
		
		
		/// <summary>
		/// Used together with the inherited reciveAcountSeq by Plugins.SendPresentIAP.
		/// </summary>
		public long						token		{ get{return m_Token;} set{m_Token = value;} }
		public long						acountSeq			{ get{return m_AcountSeq;} set{m_AcountSeq = value;} }
		#endregion
	}




}
