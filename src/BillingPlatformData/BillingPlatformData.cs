/*
 * Plain request objects a factory fills and a billing platform reads; the purchase types each own
 * a PurchaseItemData created with them.
 */
using UnityEngine;

namespace BillingPlatformData
{
	public class InitializeData
	{
		#region contructor

		public InitializeData()
		{

		}

		#endregion
	}

	public class PurchaseItemData
	{
		#region contructor
		
		public PurchaseItemData()
		{
			
		}
		
		#endregion

		#region field

		protected string						m_ItemCode;
		#endregion

		#region properity
		
		public string						itemCode	{ get{return m_ItemCode;} set{ m_ItemCode = value;} }

		#endregion
	}

	public class PurchaseData
	{
		#region contructor

		public PurchaseData()
		{
			
		}

		#endregion

		#region field

		/// <summary>
		/// Created with the object and exposed without a setter, so factories fill it with a nested
		/// initializer such as itemData = { itemCode = code }.
		/// </summary>
		protected					PurchaseItemData	m_ItemData = new PurchaseItemData();
		#endregion
		
		#region properity
		
		public PurchaseItemData		itemData			{ get{return m_ItemData;} }
		#endregion
	}

	public class PurchaseSendPresentData
	{
		#region contructor


		public PurchaseSendPresentData()
		{
			
		}

		#endregion

		#region field

		protected  string					m_TargetIdentity;
		protected  string					m_ReciveAcountSeq;
		protected PurchaseItemData			m_ItemData = new PurchaseItemData();
		#endregion

		#region properity

		public PurchaseItemData		itemData			{ get{return m_ItemData;} }
		/// <summary>
		/// Kept as a string here; BillingPlatform_IAP parses it to a long.
		/// </summary>
		public string				reciveAcountSeq		{ get{return m_ReciveAcountSeq;} set{m_ReciveAcountSeq = value;} }
		#endregion
	}




}
