/*
 * Stores arrays and Vector3 values in PlayerPrefs as one delimited string per key. Numbers and
 * bools are joined with '|', and strings with a chosen separator or a newline by default. Each Set
 * method returns false for an empty array or when PlayerPrefs.SetString throws, and true
 * otherwise. Get methods split the stored string and convert each part. A missing key gives an
 * empty array, or, with the default overloads, an array of defaultSize copies of defaultValue.
 */
using System.Text;
using UnityEngine;

public static class PlayerPrefsExtend
{
	public static bool SetVector3(string key, Vector3 vector)
	{
		// A Vector3 is saved as a three-item float array, e.g. (1,2,3) becomes "1|2|3".
		return SetFloatArray(key, vector.x, vector.y, vector.z);
	}

	public static Vector3 GetVector3(string key)
	{
		float[] floatArray = GetFloatArray(key);
		// A missing key, or one holding fewer than three parts, yields Vector3.zero; extra parts
		// are ignored.
		if (floatArray.Length < 3)
		{
			return Vector3.zero;
		}
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}

	public static bool SetBoolArray(string key, params bool[] boolArray)
	{
		if (boolArray.Length == 0)
		{
			return false;
		}
		StringBuilder stringBuilder = new StringBuilder();
		// The loop stops one short so the separator goes only between items, e.g. {true,false}
		// becomes "True|False".
		for (int i = 0; i < boolArray.Length - 1; i++)
		{
			stringBuilder.Append(boolArray[i]).Append("|");
		}
		stringBuilder.Append(boolArray[boolArray.Length - 1]);
		try
		{
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (System.Exception)
		{
			return false;
		}
		return true;
	}

	public static bool[] GetBoolArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			// Indexing the literal gives the char overload of Split. Convert.ToBoolean accepts the
			// "True"/"False" text written above and throws on any other part.
			string[] parts = PlayerPrefs.GetString(key).Split("|"[0]);
			bool[] values = new bool[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				values[i] = System.Convert.ToBoolean(parts[i]);
			}
			return values;
		}
		return new bool[0];
	}

	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetBoolArray(key);
		}
		// The default array is returned but not stored, so later calls keep producing defaults
		// until something is saved.
		bool[] array = new bool[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			array[i] = defaultValue;
		}
		return array;
	}

	public static bool SetIntArray(string key, params int[] intArray)
	{
		if (intArray.Length == 0)
		{
			return false;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < intArray.Length - 1; i++)
		{
			stringBuilder.Append(intArray[i]).Append("|");
		}
		stringBuilder.Append(intArray[intArray.Length - 1]);
		try
		{
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (System.Exception)
		{
			return false;
		}
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] parts = PlayerPrefs.GetString(key).Split("|"[0]);
			int[] values = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				// e.g. stored "1|0|5" gives {1,0,5}; a part that is not an integer makes
				// Convert.ToInt32 throw.
				values[i] = System.Convert.ToInt32(parts[i]);
			}
			return values;
		}
		return new int[0];
	}

	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetIntArray(key);
		}
		int[] array = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			array[i] = defaultValue;
		}
		return array;
	}

	public static bool SetFloatArray(string key, params float[] floatArray)
	{
		if (floatArray.Length == 0)
		{
			return false;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < floatArray.Length - 1; i++)
		{
			// StringBuilder formats floats with the current culture, and Convert.ToSingle parses
			// with that same culture.
			stringBuilder.Append(floatArray[i]).Append("|");
		}
		stringBuilder.Append(floatArray[floatArray.Length - 1]);
		try
		{
			PlayerPrefs.SetString(key, stringBuilder.ToString());
		}
		catch (System.Exception)
		{
			return false;
		}
		return true;
	}

	public static float[] GetFloatArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			string[] parts = PlayerPrefs.GetString(key).Split("|"[0]);
			float[] values = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				values[i] = System.Convert.ToSingle(parts[i]);
			}
			return values;
		}
		return new float[0];
	}

	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetFloatArray(key);
		}
		float[] array = new float[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			array[i] = defaultValue;
		}
		return array;
	}

	public static bool SetStringArray(string key, char separator, params string[] stringArray)
	{
		if (stringArray.Length == 0)
		{
			return false;
		}
		// Items are joined without escaping, so the reader must split on the same separator to get
		// the items back.
		try
		{
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}
		catch (System.Exception)
		{
			return false;
		}
		return true;
	}

	public static bool SetStringArray(string key, params string[] stringArray)
	{
		// Newline is the default separator and matches the one-argument GetStringArray.
		if (!SetStringArray(key, "\n"[0], stringArray))
		{
			return false;
		}
		return true;
	}

	public static string[] GetStringArray(string key, char separator)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(separator);
		}
		return new string[0];
	}

	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split("\n"[0]);
		}
		return new string[0];
	}

	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(separator);
		}
		// As with the numeric overloads, the filled default array is not written to PlayerPrefs.
		string[] array = new string[defaultSize];
		for (int i = 0; i < defaultSize; i++)
		{
			array[i] = defaultValue;
		}
		return array;
	}

	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		return GetStringArray(key, "\n"[0], defaultValue, defaultSize);
	}
}
