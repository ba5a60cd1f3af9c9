/*
 * Adds a phone number to both FenretoS360 friend types, and lets a non-app friend be invited by
 * phone number when it has no user ID.
 */
using UnityEngine;

namespace SocialPlatformData.FenretoS360
{
	internal class AppFriendData : SocialPlatformFriendData
	{
		protected string m_PoneNumber;		
		public string phoneNumber { get{ return m_PoneNumber; } set{ m_PoneNumber = value; } }
	}

	internal class NoneAppFriendData : SocialPlatformNoneAppFriendData
	{
		private bool m_IsFriend;
		protected string m_PoneNumber;

        /// <summary>
        /// Prefers userID. A null or empty userID falls back to phoneNumber, so userID "" with
        /// phoneNumber "abc" gives "abc".
        /// </summary>
        public override string GetInviteUserKey()
	    {
	        if(!string.IsNullOrEmpty(userID))
	        {
	            return userID; 
	        }
	        return phoneNumber;
	    }
	    
		protected bool isFriend { get{ return m_IsFriend; } set{ m_IsFriend = value; } }
		public string phoneNumber { get{ return m_PoneNumber; } set{ m_PoneNumber = value; } }
	}

}
