using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Daily sign-in: one reward a day, walking through the table's days (Conf/SignInData); after the
/// last day a new cycle starts. PlayerPrefs keep the days signed in this cycle and the last sign date.
/// </summary>
public static class SignInDataManager
{
	static List<SignInData> signDatas = new List<SignInData>();
	/// <summary>
	/// Index in the table of today's reward (0 = first day).
	/// </summary>
	public static int curSignDay = 0;
	static int signCount;
	static string lastSignDate;

	static string Today()
	{
		return DateTime.Now.ToString("yyyy-MM-dd");
	}

	public static void LoadSignData()
	{
		signDatas = new List<SignInData>();
		foreach (JSONNode n in JsonUtil.LoadJson("Conf/SignInData")["signData"].AsArray)
		{
			SignInData data = new SignInData();
			data.id = n["id"].AsInt;
			data.awtype = (AwardType)n["awtype"].AsInt;
			data.award = n["award"].AsInt;
			signDatas.Add(data);
		}
		signCount = PlayerPrefs.GetInt("signCount", 0);
		lastSignDate = PlayerPrefs.GetString("lastSignDate", string.Empty);
	}

	/// <summary>
	/// A new day starts a new sign-in: today's reward is the day after the last one signed, or the
	/// first day again once the whole table was signed.
	/// </summary>
	public static void CheckSignRefresh()
	{
		if (IsTodaySigned())
		{
			curSignDay = signCount - 1;
			return;
		}
		if (signCount >= signDatas.Count)
		{
			signCount = 0;
			PlayerPrefs.SetInt("signCount", signCount);
			PlayerPrefs.Save();
		}
		curSignDay = signCount;
	}

	public static bool IsTodaySigned()
	{
		return lastSignDate == Today();
	}

	public static SignInData GetTodaySignData()
	{
		return signDatas[curSignDay];
	}

	/// <summary>
	/// Records today's sign-in; false if today was already signed. The caller pays
	/// GetTodaySignData's award when this returns true.
	/// </summary>
	public static bool SignToday()
	{
		CheckSignRefresh();
		if (IsTodaySigned())
		{
			return false;
		}
		signCount++;
		lastSignDate = Today();
		PlayerPrefs.SetInt("signCount", signCount);
		PlayerPrefs.SetString("lastSignDate", lastSignDate);
		PlayerPrefs.Save();
		return true;
	}
}
