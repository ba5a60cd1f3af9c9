/*
 * Wraps a LitJson tree and reads values by key. Every getter looks the key up through _Find, then
 * converts the node with one of three shared helpers: _ToDouble, _ToLong or _ToBoolean. These
 * helpers accept numbers, booleans and numeric strings interchangeably, so a value stored as "12"
 * reads the same as 12. GetJSONObject and the array getters wrap inner nodes in new instances
 * through the private constructor.
 */
using System;
using System.Globalization;
using LitJson;

/// <summary>
/// Read-only JSON object of the game, over LitJson's reader. The constructor throws on text
/// that is not JSON. A missing key reads as 0, false or empty text, and as null for objects,
/// arrays and Get.
/// </summary>
public class JSONObject
{
	private JsonData m_Data;

	public JSONObject(string json)
	{
		m_Data = JsonMapper.ToObject(json);
	}

	private JSONObject(JsonData data)
	{
		m_Data = data;
	}

	private JsonData _Find(string key)
	{
		// A root that is an array or a scalar also gives null here, so every getter on such an
		// instance returns its default.
		if (m_Data == null || !m_Data.IsObject || !m_Data.ContainsKey(key))
		{
			return null;
		}
		return m_Data[key];
	}

	private static double _ToDouble(JsonData value)
	{
		if (value == null)
		{
			return 0;
		}
		// A true boolean counts as 1, and a string that does not parse leaves the result 0. With
		// NumberStyles.Float, "1e3" reads as 1000.
		if (value.IsInt) return (int)value;
		if (value.IsLong) return (long)value;
		if (value.IsDouble) return (double)value;
		if (value.IsBoolean) return (bool)value ? 1 : 0;
		if (value.IsString)
		{
			double result;
			double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
			return result;
		}
		return 0;
	}

	private static long _ToLong(JsonData value)
	{
		// Longs and integer strings are read directly so that large values keep all their digits.
		// Anything else goes through double and the cast truncates it, so "2.9" becomes 2.
		if (value != null && value.IsLong) return (long)value;
		if (value != null && value.IsString)
		{
			long result;
			if (long.TryParse((string)value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
			{
				return result;
			}
		}
		return (long)_ToDouble(value);
	}

	private static bool _ToBoolean(JsonData value)
	{
		if (value == null) return false;
		if (value.IsBoolean) return (bool)value;
		// Only the text "true", in any letter case, reads as true. "1" or "yes" read as false,
		// while a nonzero number reads as true.
		if (value.IsString) return string.Equals((string)value, "true", StringComparison.OrdinalIgnoreCase);
		return _ToDouble(value) != 0;
	}

	public object Get(string key)
	{
		JsonData value = _Find(key);
		if (value == null)
		{
			return null;
		}
		// A non-string value comes back as its JSON text, so 5 gives "5" and an object gives its
		// serialized form.
		return value.IsString ? (string)value : value.ToJson();
	}

	public string GetString(string key)
	{
		JsonData value = _Find(key);
		if (value == null)
		{
			return string.Empty;
		}
		return value.IsString ? (string)value : value.ToJson();
	}

	public int GetInt(string key)
	{
		// The long is narrowed by a plain cast, so a value outside int range does not come back as
		// the stored number.
		return (int)_ToLong(_Find(key));
	}

	public long GetLong(string key)
	{
		return _ToLong(_Find(key));
	}

	public float GetFloat(string key)
	{
		return (float)_ToDouble(_Find(key));
	}

	public double GetDouble(string key)
	{
		return _ToDouble(_Find(key));
	}

	public bool GetBoolean(string key)
	{
		return _ToBoolean(_Find(key));
	}

	public JSONObject GetJSONObject(string key)
	{
		JsonData value = _Find(key);
		if (value == null || !value.IsObject)
		{
			return null;
		}
		return new JSONObject(value);
	}

	private JsonData _FindArray(string key)
	{
		JsonData value = _Find(key);
		if (value == null || !value.IsArray)
		{
			return null;
		}
		return value;
	}

	public JSONObject[] GetJSONArray(string key)
	{
		JsonData array = _FindArray(key);
		if (array == null)
		{
			return null;
		}
		JSONObject[] result = new JSONObject[array.Count];
		for (int i = 0; i < array.Count; ++i)
		{
			// Elements are wrapped whatever their kind, so a number element gives an instance
			// whose getters all return defaults.
			result[i] = new JSONObject(array[i]);
		}
		return result;
	}

	public int[] GetIntArray(string key)
	{
		JsonData array = _FindArray(key);
		if (array == null)
		{
			return null;
		}
		int[] result = new int[array.Count];
		for (int i = 0; i < array.Count; ++i)
		{
			result[i] = (int)_ToLong(array[i]);
		}
		return result;
	}

	public long[] GetLongArray(string key)
	{
		JsonData array = _FindArray(key);
		if (array == null)
		{
			return null;
		}
		long[] result = new long[array.Count];
		for (int i = 0; i < array.Count; ++i)
		{
			result[i] = _ToLong(array[i]);
		}
		return result;
	}

	public bool[] GetBooleanArray(string key)
	{
		JsonData array = _FindArray(key);
		if (array == null)
		{
			return null;
		}
		bool[] result = new bool[array.Count];
		for (int i = 0; i < array.Count; ++i)
		{
			result[i] = _ToBoolean(array[i]);
		}
		return result;
	}

	public double[] GetDoubleArray(string key)
	{
		JsonData array = _FindArray(key);
		if (array == null)
		{
			return null;
		}
		double[] result = new double[array.Count];
		for (int i = 0; i < array.Count; ++i)
		{
			result[i] = _ToDouble(array[i]);
		}
		return result;
	}

	public override string ToString()
	{
		return m_Data == null ? "null" : m_Data.ToJson();
	}
}
