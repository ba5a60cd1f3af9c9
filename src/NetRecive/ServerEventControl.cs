/*
 * Reads server feature switches from a response. Top-level properties give two flags and two
 * trophy chances, and a feature array holds one entry per feature, each with a featureName and an
 * isEnable value. The constructor clears isUpdateToken, a flag inherited from NetReciveData.
 * Indexed reads go through serverControlList, which re-reads the feature array on each access.
 */
using UnityEngine;

namespace NetRecive
{
	public class ServerEventControl : NetReciveData
	{
		public enum eType
		{
			isRewardStart = 0,
			isPointUseStart,
			chanceFirstTrophy,
			chanceRetryTrophy,
			feature,
			featureName,
			isEnable,
			Count
		}

		public ServerEventControl()
		{
			isUpdateToken = false;
		}

		/// <summary>
		/// The array is read under the key feature, not under the property's own name.
		/// </summary>
		public JSONObject[] serverControlList {
			get {
				return jsonData.GetJSONArray(eType.feature.ToString());
			}
		}

		public bool isRewardStart {
			get {
				return jsonData.GetBoolean(eType.isRewardStart.ToString());
			}
		}

		public bool isPointUseStart {
			get {
				return jsonData.GetBoolean(eType.isPointUseStart.ToString());
			}
		}

		public int chanceFirstTrophy {
			get {
				return jsonData.GetInt(eType.chanceFirstTrophy.ToString());
			}
		}

		public int chanceRetryTrophy {
			get {
				return jsonData.GetInt(eType.chanceRetryTrophy.ToString());
			}
		}

		/// <summary>
		/// An index at or past the end of the feature array logs a warning and returns an empty
		/// string.
		/// </summary>
		public string controllistFeatureName(int index) {
			if ( !validserverControlList(index) ) {
				return string.Empty;
			}
			
			return serverControlList[index].GetString(eType.featureName.ToString());
		}

		public bool controllistIsEnable(int index) {
			return serverControlList[index].GetBoolean(eType.isEnable.ToString());
		}
		
		protected bool validserverControlList( int index )
		{
			if ( serverControlList.Length <= index )
			{
				Debug.LogWarning("serverControlList index");
				return false;
			}
			return true;
		}
	}
}
