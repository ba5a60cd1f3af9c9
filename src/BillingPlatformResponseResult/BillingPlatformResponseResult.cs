/*
 * Payload types placed in a ResponseResult for the billing responses: success types carry the item
 * code, and for presents the receiving sequence, while the Fail types carry an eResponseError.
 */
using UnityEngine;

namespace BillingPlatformResponseResult
{
	public class InitializeFail : ResponseResultData
	{
		#region field



		/// <summary>
		/// Left unset it reads as BilingPlatform_ER_0000, the enum's zero value.
		/// </summary>
		private BillingPlatformDefines.eResponseError						m_eErrorCode;
		#endregion


		#region properity

		
		public BillingPlatformDefines.eResponseError		errorCode	{ get{return m_eErrorCode;} set{ m_eErrorCode = value;} }

		#endregion
	}

	/// <summary>
	/// Read by BillingPlatform.Purchase_Response through GetResultData on success, to look up
	/// StorePayData by item code.
	/// </summary>
	public class Purchase : ResponseResultData
	{
		#region contructor
		
		public Purchase()
		{
			
		}
		
		#endregion
		
		#region field
		
		/// <summary>
		/// Created with the object, so responders write the code straight into itemData.itemCode,
		/// as BillingPlatform_Editor does.
		/// </summary>
		protected					BillingPlatformData.PurchaseItemData	m_ItemData = new BillingPlatformData.PurchaseItemData();
		#endregion
		
		#region properity
		
		public BillingPlatformData.PurchaseItemData		itemData			{ get{return m_ItemData;} }
		#endregion
	}

	public class PurchaseFail : ResponseResultData
	{
		#region field



		private BillingPlatformDefines.eResponseError						m_eErrorCode;
		#endregion


		#region properity

		
		public BillingPlatformDefines.eResponseError		errorCode	{ get{return m_eErrorCode;} set{ m_eErrorCode = value;} }


		#endregion
	}

	/// <summary>
	/// The type PurchaseSendPresent_Response reads on success; only its item code is used there.
	/// </summary>
	public class PurchaseSendPresent : ResponseResultData
	{
		#region field

		protected  string					m_ReciveAcountSeq;
		protected BillingPlatformData.PurchaseItemData	m_ItemData = new BillingPlatformData.PurchaseItemData();
		#endregion


		#region properity
		public BillingPlatformData.PurchaseItemData	itemData				{ get{return m_ItemData;} }

		public string								reciveAcountSeq		{ get{return m_ReciveAcountSeq;} set{m_ReciveAcountSeq = value;} }
		
		#endregion
	}

	public class PurchaseSendPresentFail : ResponseResultData
	{
		#region field



		private BillingPlatformDefines.eResponseError						m_eErrorCode;
		#endregion


		#region properity

		
		public BillingPlatformDefines.eResponseError		errorCode	{ get{return m_eErrorCode;} set{ m_eErrorCode = value;} }

		#endregion
	}

}
