/*
 * Reads a single friend event record from the top-level reply object, with carNo shifted down by
 * one and the other fields returned as sent.
 */
using UnityEngine;

namespace NetRecive
{
	public class EventFriendInfo : NetReciveData
    {
        public EventFriendInfo()
		{
			// Clears isUpdateToken as DummyUserList does; its paired query sends no token either.
			isUpdateToken = false;
		}
        
		public enum eType
        {
			carNo,
			carName,
			score,
			pictureUrl,
            nickName,
            status,

			Count
		}

		public int carNo
        {
            get
            {
				return jsonData.GetInt(eType.carNo.ToString()) - 1;
			}
		}

		public string carName
        {
            get
            {
				return jsonData.GetString(eType.carName.ToString());
			}
		}

		public int score
        {
            get
            {
				return jsonData.GetInt(eType.score.ToString());
			}
		}

		public string pictureUrl
        {
            get
            {
				return jsonData.GetString(eType.pictureUrl.ToString());
			}
		}
		// 신청 가능 상태 : FAIL/OPEN/WAIT
		public string status
		{
			get
			{
				return jsonData.GetString(eType.status.ToString());
			}
		}
	}
}
