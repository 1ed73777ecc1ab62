// Stand-in for PlayerPrefsX, the outside int array/list helper script for Unity's PlayerPrefs.
// Values are kept through PlayerPrefs as one comma-separated string; a missing key reads as empty.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static List<int> GetIntList(string key)
	{
		List<int> list = new List<int>();
		string text = PlayerPrefs.GetString(key, string.Empty);
		if (text.Length == 0)
			return list;
		foreach (string part in text.Split(','))
			list.Add(int.Parse(part, CultureInfo.InvariantCulture));
		return list;
	}

	public static int[] GetIntArray(string key)
	{
		return GetIntList(key).ToArray();
	}

	public static void SetIntList(string key, List<int> value)
	{
		SetIntArray(key, value.ToArray());
	}

	public static void SetIntArray(string key, int[] value)
	{
		string[] parts = new string[value.Length];
		for (int i = 0; i < value.Length; i++)
			parts[i] = value[i].ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}
}
