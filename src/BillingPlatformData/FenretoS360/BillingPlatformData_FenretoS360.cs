/*
 * FenretoS360 subtypes of the purchase requests, each adding a transaction id and a
 * BillRegistResultData created with the object; BillingPlatform_FenretoS360 passes these objects
 * whole to its plugin calls.
 */
using UnityEngine;

namespace BillingPlatformData.FenretoS360
{
	//buy
	public class PurchaseData : BillingPlatformData.PurchaseData
	{
		#region contructor
		
		/// <summary>
		/// This nested PurchaseData shares its name with the base class it extends, so code outside
		/// this namespace picks it by full name, as BillingPlatformFactory_FenretoS360 does.
		/// </summary>
		public PurchaseData()
		{
			
		}
		
		#endregion
		
		#region field
		
		//request data
		protected long						m_TransactionID;


		/// <summary>
		/// Created with the object, so it is never null unless the setter assigns null.
		/// </summary>
		protected BillRegistResultData			m_BillRegistResultData = new BillRegistResultData();
		#endregion
		
		#region properity
		
		
		/// <summary>
		/// Neither transactionID nor billRegistResultData is set by
		/// BillingPlatformFactory_FenretoS360, which fills only the item code.
		/// </summary>
		public long						transactionID		{ get{return m_TransactionID;} set{m_TransactionID = value;} }
		public BillRegistResultData		billRegistResultData				{ get{ return m_BillRegistResultData;} set{ m_BillRegistResultData= value;} }
		#endregion
	}

	//present buy
	public class PurchaseSendPresentData : BillingPlatformData.PurchaseSendPresentData
	{
		#region contructor
		
		public PurchaseSendPresentData()
		{
			
		}
		
		#endregion
		
		#region field
		
		//request data
		protected long						m_TransactionID;

		/// <summary>
		/// Same layout as the purchase type above, for the present request.
		/// </summary>
		protected BillRegistResultData			m_BillRegistResultData = new BillRegistResultData();
		#endregion
		
		#region properity
		
		
		public long						transactionID		{ get{return m_TransactionID;} set{m_TransactionID = value;} }

		public BillRegistResultData		billRegistResultData				{ get{ return m_BillRegistResultData;} set{ m_BillRegistResultData= value;} }
		#endregion
	}



	//bill regist
	public class BillRegistResultData
	{
		#region contructor
		
		/// <summary>
		/// A plain value holder. BillingPlatformFactory_FenretoS360 leaves every field at its
		/// default, 0 or null.
		/// </summary>
		public BillRegistResultData()
		{
			
		}
		
		#endregion
		
		#region field
		
		//request data
		protected long						m_TransactionID;
		/// <summary>
		/// None of these values is given by the shown factory or platform classes; they reach the
		/// plugin calls only inside the data object passed to them.
		/// </summary>
		protected long						m_ResCode;
		protected long						m_Rate;
		protected string					m_AppID;
		protected string					m_AppKey;
		protected string					m_AppName;
		protected string					m_PrivateKey;
		protected string					m_NotifyURL;
		

		#endregion
		
		#region properity
		
		
		public long						transactionID		{ get{return m_TransactionID;} set{m_TransactionID = value;} }
		public long						resCode				{ get{ return m_ResCode;} set{ m_ResCode = value;} }
		public long						rate				{ get{ return m_Rate;} set{ m_Rate = value;} }
		public string					appID				{ get{ return m_AppID;} set{ m_AppID = value;} }
		public string					appKey				{ get{ return m_AppKey;} set{ m_AppKey = value;} }
		public string					appName				{ get{ return m_AppName;} set{ m_AppName = value;} }
		public string					privateKey			{ get{ return m_PrivateKey;} set{ m_PrivateKey = value;} }
		public string					notifyURL			{ get{ return m_NotifyURL;} set{ m_NotifyURL = value;} }
		
		#endregion
	}


}
