// Stands in for the ArrayPrefs2 script PlayerPrefsX: arrays kept in PlayerPrefs.
using Newtonsoft.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, JsonConvert.SerializeObject(intArray));
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		return PlayerPrefs.HasKey(key) ? JsonConvert.DeserializeObject<int[]>(PlayerPrefs.GetString(key)) : new int[0];
	}

	/// <summary>
	/// The stored array, or one of defaultSize elements all defaultValue when none is stored.
	/// </summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return GetIntArray(key);
		}
		int[] array = new int[defaultSize];
		for (int i = 0; i < defaultSize; ++i)
		{
			array[i] = defaultValue;
		}
		return array;
	}

	public static bool SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, JsonConvert.SerializeObject(stringArray));
		return true;
	}

	public static string[] GetStringArray(string key)
	{
		return PlayerPrefs.HasKey(key) ? JsonConvert.DeserializeObject<string[]>(PlayerPrefs.GetString(key)) : new string[0];
	}
}
