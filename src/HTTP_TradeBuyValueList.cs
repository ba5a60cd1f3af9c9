/*
 * Reads a list of compensation cars from a trade reply and gives per-car values by index. Each car
 * object carries a stat and a paired trophy amount: the plain accessor reads the stat key and the
 * matching Value accessor reads the Trophy key, so carAccelValue(2) reads carAccelTrophy of the
 * third car. Every accessor checks the index against carsCount first, then logs a warning and
 * returns a default on a miss. Unlike the other replies here, Parse does not touch the shared
 * token.
 */
using UnityEngine;

public class 
HTTP_TradeBuyValueList : HTTP_Data
{
    public enum	eType
    {
        success = 0,
        errorCode,
        /// <summary>
        /// Array of car objects; the keys below are looked up inside each element, not at the top
        /// level of the reply.
        /// </summary>
        compensateCars,     // 보상차량 (JSONObject array)
        // carClass
        carClass,
        carClassTrophy,
        // carAccel
        carAccel,
        carAccelTrophy,
        // carSpeed
        carSpeed,
        carSpeedTrophy,
        // carSkill
        carSkill,
        carSkillTrophy,
        // carFuleCost
        carFuleCost,
        carFuleCostTrophy,

        Count
    };
    public	bool		success			    { get { return _getBoolData( eType.success.ToString() ); } }
	public	string		errorCode		    { get { return _getStringData( eType.errorCode.ToString() ); } }
    /// <summary>
    /// Calls cars, so each count fetches the array from jsonData again; a missing array gives 0.
    /// </summary>
    public  int 		carsCount           { get { if(cars != null)return cars.Length; return 0; } }
    /// <summary>
    /// Fetched from jsonData on every access; each accessor below calls it twice, once through
    /// carsCount and once to index.
    /// </summary>
    public  JSONObject[] cars   			{ get { return jsonData.GetJSONArray( eType.compensateCars.ToString() ); } }

    public string carClass(int index)
    {
        // With 3 cars, index 3 or -1 logs the warning and returns an empty string instead of
        // throwing.
        if(index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : "+index);
            return string.Empty;
        }
        return cars[index].GetString( eType.carClass.ToString() );
    }
    /// <summary>
    /// Returns the trophy amount paired with the car class, read from the carClassTrophy key.
    /// </summary>
    public int carClassValue(int index)
    {
        if(index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : "+index);
            return 0;
        }
        return cars[index].GetInt( eType.carClassTrophy.ToString() );
    }

    public int carAccel(int index)
    {
        if(index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : "+index);
            return 0;
        }
        return cars[index].GetInt( eType.carAccel.ToString() );
    }
    public int carAccelValue(int index)
    {
        if(index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : "+index);
            return 0;
        }
        return cars[index].GetInt( eType.carAccelTrophy.ToString() );
    }

    public int carSpeed(int index)
    {
        if(index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : "+index);
            return 0;
        }
        return cars[index].GetInt( eType.carSpeed.ToString() );
    }
    public int carSpeedValue(int index)
    {
        if(index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : "+index);
            return 0;
        }
        return cars[index].GetInt( eType.carSpeedTrophy.ToString() );
    }

    public int carSkill(int index)
    {
        if(index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : "+index);
            return 0;
        }
        return cars[index].GetInt( eType.carSkill.ToString() );
    }
    public int carSkillValue(int index)
    {
        if(index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : "+index);
            return 0;
        }
        return cars[index].GetInt( eType.carSkillTrophy.ToString() );
    }

    public int carFuleCost(int index)
    {
        if(index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : "+index);
            return 0;
        }
        return cars[index].GetInt( eType.carFuleCost.ToString() );
    }
    /// <summary>
    /// Out-of-range indexes return 0 here, as in the other int accessors, which callers cannot tell
    /// apart from a real zero.
    /// </summary>
    public int carFuleCostValue(int index)
    {
        if(index < 0 || index >= carsCount)
        {
            Debug.LogWarning("[HTTP_TradeBuyValueList] OverFlow index : "+index);
            return 0;
        }
        return cars[index].GetInt( eType.carFuleCostTrophy.ToString() );
    }

    public HTTP_TradeBuyValueList() : base() { }

    public sealed override bool Parse(JSONObject reader)
    {
        if (reader == null)
            return false;

        jsonData = reader;

        // The result is the reply's success flag; jsonData is kept even when it is false so
        // errorCode can still be read.
        return success;
    }

    public void PrintData()
    {
    }

}
