/*
 * Reads the dummy user list reply; each indexed accessor reads one field from that entry of
 * dummyUserList without a bounds check, and carNo is shifted down by one.
 */
using UnityEngine;

namespace NetRecive
{
	public class DummyUserList : NetReciveData
    {
        public DummyUserList()
		{
			// Clears the base isUpdateToken flag, which the receivers paired with token-sending
			// queries leave untouched.
			isUpdateToken = false;
		}
	
		public enum eType
        {
			dummyUserList,
			carNo,
			carName,
			score,
			pictureUrl,

			Count
		}
    
        public JSONObject[] dummyUserList
        {
            get
            {
				return jsonData.GetJSONArray(eType.dummyUserList.ToString());
			}
		}
    
		public int carNo(int index)
        {
            return dummyUserList[index].GetInt(eType.carNo.ToString()) - 1;
		}
		
		public string carName(int index)
        {
            return dummyUserList[index].GetString(eType.carName.ToString());
		}
    
		public int score(int index)
        {
            return dummyUserList[index].GetInt(eType.score.ToString());
		}		
        
		public string pictureUrl(int index)
        {
            return dummyUserList[index].GetString(eType.pictureUrl.ToString());
		}
	}
}
