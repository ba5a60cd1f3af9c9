/*
 * Reads ladder class settings from a response whose classList array holds one JSON object per
 * class. Each accessor takes an array index and checks it through validClassList, then reads the
 * field whose key matches its eType member. An index at or past the end logs a warning and returns
 * a fallback: -1 for numbers and an empty string for text.
 */
using UnityEngine;

namespace NetRecive
{
	public class GlobalRankingInfo : NetReciveData 
	{
		/// <summary>
		/// The member names become the JSON keys through ToString, so renaming a member changes the
		/// key that is read.
		/// </summary>
		public enum eType
		{
			classList = 0,
			ladderClassNo,
			standType,
			startValue,
			endValue,
			upgradeRange,
			downGradeRange,
			rewardTypeName,
			rewardQuantity,
			Count
		}

		public GlobalRankingInfo()
		{
		}

		/// <summary>
		/// Re-read from jsonData on every access. Each indexed accessor below fetches it twice:
		/// once in validClassList and once for the element.
		/// </summary>
		public JSONObject[] classList
		{
			get
			{
				return jsonData.GetJSONArray( eType.classList.ToString());
			}
		}

		public int ladderClassNo( int index )
		{
			if ( validClassList(index) == false )
			{
				return -1;
			}

			return classList[index].GetInt( eType.ladderClassNo.ToString());
		}

		public string standType( int index )
		{
			if ( validClassList(index) == false )
			{
				return string.Empty;
			}

			return classList[index].GetString( eType.standType.ToString());
		}

		public double startValue( int index )
		{
			if ( validClassList(index) == false )
			{
				return -1;
			}

			return classList[index].GetDouble( eType.startValue.ToString());
		}

		public double endValue( int index )
		{
			if ( validClassList(index) == false )
			{
				return -1;
			}

			return classList[index].GetDouble( eType.endValue.ToString());
		}

		public int upgradeRange( int index )
		{
			if ( validClassList(index) == false )
			{
				return -1;
			}

			return classList[index].GetInt( eType.upgradeRange.ToString());
		}

		public int downGradeRange( int index )
		{
			if ( validClassList(index) == false )
			{
				return -1;
			}
			return classList[index].GetInt( eType.downGradeRange.ToString());
		}

		public string rewardTypeName( int index )
		{
			if ( validClassList(index) == false )
			{
				return string.Empty;
			}
			return classList[index].GetString( eType.rewardTypeName.ToString());
		}

		public int rewardQuantity( int index )
		{
			if ( validClassList(index) == false )
			{
				return -1;
			}
			return classList[index].GetInt( eType.rewardQuantity.ToString());
		}

		/// <summary>
		/// Only the upper bound is checked. With three classes, index 3 logs a warning and fails,
		/// while index 2 passes.
		/// </summary>
		protected bool validClassList( int index )
		{
			if ( classList.Length <= index )
			{
				Debug.LogWarning("invelid index");
				return false;
			}
			return true;
		}
	}
}
