/*
 * Exposes the cars array of the car list reply and reads each entry's carNo shifted down by one;
 * carNo has no index guard, so callers must stay below carList.Length.
 */
using UnityEngine;

namespace NetRecive
{
	public class CarOpenSpec : NetReciveData
    {
        public CarOpenSpec()
		{
		}
        
		public enum eType
        {
            cars,
			carNo,
			Count
		}
    
        public JSONObject[] carList
        {
            get
            {
				return jsonData.GetJSONArray(eType.cars.ToString());
			}
		}
    
		public int carNo(int index)
        {
            return carList[index].GetInt(eType.carNo.ToString()) - 1;
		}
    }
}
