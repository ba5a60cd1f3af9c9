using UnityEngine;
using System.Text;

public class HTTP_Data{
	/// <summary>
	/// Shared by every typed reader below; subclasses must set it before calling them.
	/// </summary>
	protected JSONObject jsonData;

	public HTTP_Data () {

	}

	// Get String Data
	protected string _getStringData(string key){
		return jsonData.GetString (key);
	}

	// Get Integer Data
	protected int _getIntegerData(string key){
		return jsonData.GetInt (key);
	}

	// Get bool Data
	protected bool _getBoolData(string key){
		return jsonData.GetBoolean (key);
	}

	// Get long Data
	protected long _getLongData(string key){
		return jsonData.GetLong (key);
	}

	// Get float Data
	protected float _getFloatData(string key){
		// GetDouble result is narrowed to float, so large or very precise values lose digits.
		return (float)jsonData.GetDouble (key);
	}

	// Get json object Data
	protected JSONObject _getObjectData(string key){
		return jsonData.GetJSONObject (key);
	}

	// Get JSONObject[] Data
	protected JSONObject[] _getObjectArrayData(string key){
		return jsonData.GetJSONArray (key);
	}

	// Get int[] Data
	protected int[] _getIntArrayData(string key){
		return jsonData.GetIntArray (key);
	}

	// Get long[] Data
	protected long[] _getLongArrayData(string key){
		return jsonData.GetLongArray (key);
	}

	// Get bool[] Data
	protected bool[] _getBooleanArrayData(string key){
		return jsonData.GetBooleanArray (key);
	}

	// Get double[] Data
	protected double[] _getDoubleArrayData(string key){
		return jsonData.GetDoubleArray (key);
	}

	// 데이터 파싱
	public virtual bool Parse(JSONObject reader){
		return true;
	}

}
