/*
 * Reads a ladder group's ranking entries from the groupList array of a response, one JSON object
 * per user. Each accessor checks the index with validGroupList, then reads the field named by its
 * eType member. Nickname and picture URL are decrypted on every call with a new Aes built from a
 * fixed key and IV. Car numbers are converted from one-based to zero-based. The fallback for an
 * invalid index depends on the field: an empty string, -1, 0 or true.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingList : NetReciveData
	{
		public enum eType
		{
			groupList = 0,
			channelUserId,
			nickName,
			pictureUrl,
			carNo,
			carClass,
			score,
			useSkillList,
			isProfileDisplayAgreement,
			Count
		}

		public GlobalRankingList()
		{
		}

		public JSONObject[] groupList
		{
			get
			{
				return jsonData.GetJSONArray( eType.groupList.ToString());
			}
		}

		public string channelUserId( int index )
		{
			if ( validGroupList(index) == false )
			{
				return string.Empty;
			}

			return groupList[index].GetString( eType.channelUserId.ToString());
		}

		public string nickName( int index )
		{
			if ( validGroupList(index) == false )
			{
				return string.Empty;
			}
			string originNickName = groupList[index].GetString( eType.nickName.ToString());
			Aes devideAes = new Aes( "AES_KEY_PLACEHOLDER","AES_IV_PLACEHOLDER");
			return devideAes.Decrypt(originNickName);
		}

		public string pictureUrl ( int index )
		{

			if ( validGroupList(index) == false )
			{
				return string.Empty;
			}
			string originPictureUrl = groupList[index].GetString( eType.pictureUrl.ToString());
			Aes devideAes = new Aes( "AES_KEY_PLACEHOLDER","AES_IV_PLACEHOLDER");
			return devideAes.Decrypt(originPictureUrl);
		}

		public int carNo( int index )
		{
			if ( validGroupList(index) == false )
			{
				return -1;
			}
			// The stored number is one-based, so a carNo of 3 returns 2. The -1 fallback lies just
			// below the first valid index, 0.
			return groupList[index].GetInt( eType.carNo.ToString()) - 1;
		}

		public string carClass( int index )
		{
			if ( validGroupList(index) == false )
			{
				return string.Empty;
			}
			return groupList[index].GetString( eType.carClass.ToString());
			}
		
		/// <summary>
		/// Unlike the other numeric accessors, an invalid index gives a score of 0 rather than -1.
		/// </summary>
		public int score ( int index )
		{
			if ( validGroupList(index) == false )
			{
				return 0;
			}
			return groupList[index].GetInt( eType.score.ToString());
		}
			
		public string useSkillList ( int index)
		{
			if ( validGroupList(index) == false )
			{
				return string.Empty;
			}
			return groupList[index].GetString( eType.useSkillList.ToString());
		}

		public bool isProfileDisplayAgreement( int index )
		{
			if ( validGroupList(index) == false )
			{
				return true; // 이상이 있으면 Default 를 표시되도록
			}

			return groupList[index].GetBoolean( eType.isProfileDisplayAgreement.ToString());
		}

		/// <summary>
		/// Fails for any index at or beyond the length, so an empty list rejects every index,
		/// including 0.
		/// </summary>
		protected bool validGroupList( int index )
		{
			if ( groupList.Length <= index )
			{
				Debug.LogWarning("invelid index");
				return false;
			}
			return true;
		}
	}
}
