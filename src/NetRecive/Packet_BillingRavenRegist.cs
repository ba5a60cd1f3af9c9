/*
 * Reads the billing register reply: nonce sits at the top level, while the result code,
 * transaction id, rate and application settings are read from the nested billRegistResult object.
 */
using UnityEngine;

namespace NetRecive
{
	public class Packet_BillingRavenRegist : NetReciveData
    {
        public Packet_BillingRavenRegist()
		{
		}


		public enum eType
        {
			nonce,

            billRegistResult,
			resCode,			

            transactionId,
		    rate,
		    applicationId,
		    applicationKey,
            privateKey,
            notifyUrl,
            applicationName,
			Count 
		}

        /// <summary>
        /// Top-level value; the cancel and confirm queries send a number under this same key.
        /// </summary>
        public long Nonce {
            get {
                return jsonData.GetLong(eType.nonce.ToString());
            }
        }

        /// <summary>
        /// Fetched anew on each access, and every property below except Nonce goes through it, so
        /// all of them depend on billRegistResult being present.
        /// </summary>
        public JSONObject BillRegistResult {
            get {
                return jsonData.GetJSONObject(eType.billRegistResult.ToString());
            }
        }

		public long resCode
        {
            get
            {
				// resCode, transactionId and rate are read as long like Nonce; the remaining
				// settings are read as strings.
				return this.BillRegistResult.GetLong(eType.resCode.ToString());
			}
		}

		public long transactionId
        {
            get
            {
				return this.BillRegistResult.GetLong(eType.transactionId.ToString());
			}
		}
    
		public long rate 		
		{
		    get
		    {
				return this.BillRegistResult.GetLong(eType.rate.ToString());
		    }
		}
    
		public string applicationId 	
		{
		    get
		    {
				return this.BillRegistResult.GetString(eType.applicationId.ToString());
		    }
		}

		public string applicationKey 	
		{
		    get
		    {
				return this.BillRegistResult.GetString(eType.applicationKey.ToString());
		    }
		}

		public string privateKey
		{
		    get
		    {
				return this.BillRegistResult.GetString(eType.privateKey.ToString());
		    }
		}

		public string notifyUrl		
		{
		    get
		    {
				return this.BillRegistResult.GetString(eType.notifyUrl.ToString());
		    }
		}

		public string applicationName
		{
		    get
		    {
				return this.BillRegistResult.GetString(eType.applicationName.ToString());
		    }
		}
	}
}
