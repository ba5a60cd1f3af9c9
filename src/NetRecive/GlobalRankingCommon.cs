/*
 * Reads the ladder standing reply from the top-level object: current and last-week rate, class and
 * group, plus round number and points. Rates are read as strings and every other field as int, all
 * without offsets.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingCommon : NetReciveData
    {
        public GlobalRankingCommon() : base()
		{
		}
	
		/// <summary>
		/// Each member's ToString result is the JSON key read, so renaming a member changes which
		/// key is looked up; Count is never used as a key.
		/// </summary>
		public enum eType
        {
			ladderRoundNumber,
			myLadderRate,
			ladderClassNo,
			ladderGroupNo,
			myPoint,
			lastWeekMyLadderRate,
			lastWeekLadderClassNo,
			lastWeekLadderGroupNo,

			Count
		}
		
		public int ladderRoundNumber
        {
            get
            {
				return jsonData.GetInt(eType.ladderRoundNumber.ToString());
			}
		}

		/// <summary>
		/// Read as a string, so any numeric formatting is whatever the server sent.
		/// </summary>
		public string myLadderRate
        {
            get
            {
				return jsonData.GetString(eType.myLadderRate.ToString());
			}
		}
		
		public int ladderClassNo
        {
            get
            {
				return jsonData.GetInt(eType.ladderClassNo.ToString());
			}
		}
		
		public int ladderGroupNo
        {
            get
            {
				return jsonData.GetInt(eType.ladderGroupNo.ToString());
			}
		}
		
		public int myPoint
        {
            get
            {
				return jsonData.GetInt(eType.myPoint.ToString());
			}
		}
		
		public string lastWeekMyLadderRate
        {
            get
            {
				return jsonData.GetString(eType.lastWeekMyLadderRate.ToString());
			}
		}
		
		public int lastWeekLadderClassNo
        {
            get
            {
				return jsonData.GetInt(eType.lastWeekLadderClassNo.ToString());
			}
		}
		
		public int lastWeekLadderGroupNo
        {
            get
            {
				return jsonData.GetInt(eType.lastWeekLadderGroupNo.ToString());
			}
		}
	}
}
